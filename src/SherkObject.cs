/*
 * When an object tagged "MyRole" enters this trigger, adds Score to the number in ShootText,
 * announces it, calls sherklayer.IsOn() while the total stays below 15, and then destroys itself.
 * For example, "10" plus a Score of 5 gives 15, so IsOn is skipped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SherkObject : MonoBehaviour
{
    public int Score;
    public Text ShootText;
    public SherkLayer sherklayer;
    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "MyRole")
        {
            ShootText.text = (Score + int.Parse(ShootText.text)).ToString();
            PlatformAdaptManage.GetInstance.PlayTextSound(String.Format("光圈已找到，获得{0}分", Score), String.Format("The aperture has been found, scoring {0} points", Score));
            if (int.Parse(ShootText.text)<15)
            {
                sherklayer.IsOn();
            }
            Destroy(gameObject);
        }
    }
}

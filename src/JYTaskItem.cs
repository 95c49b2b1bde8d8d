/*
 * Sets the attached Image's alpha to 0.7 when the passed flag is true and to 0.03 when false,
 * keeping its RGB.
 */
using UnityEngine;
using UnityEngine.UI;

public class JYTaskItem : MonoBehaviour
{
    public void OnValueChanged(bool isChanged)
    {
        var img = transform.GetComponent<Image>();
        Color color = img.color;
        if (isChanged)
        {
            color = new Color(color.r, color.g, color.b, 0.7f);
            img.color = color;
        }
        else
        {
            color = new Color(color.r, color.g, color.b, 0.03f);
            img.color = color;
        }
    }
}

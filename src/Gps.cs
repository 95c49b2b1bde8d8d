/*
 * Drives a beacon sound. Its AudioSource follows the game's sound volume and rises in pitch as
 * RoleController's character gets closer. When this object stops after moving, its x and z
 * coordinates, truncated to integers, are spoken through PlatformAdaptManage.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Gps : MonoBehaviour
{
    AudioSource audioS;
    Vector3 lastPos;
    Vector3 lastlastPos;

    // Use this for initialization
    void Start()
    {
        audioS = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (RoleController.GetInstance == null)
        {
            return;
        }
        audioS.volume = AudioManager.SoundVolume;

        float distance = Vector3.Distance(transform.position, RoleController.GetInstance.transform.position);
        // Pitch is 0.5 beyond 200 units and 2.5 within 1 unit, and linear in between. For example,
        // at 100 units it is 2.5 - 1.0 = 1.5. The formula gives 0.5 at 200, so the first band
        // joins the linear band without a jump.
        if (distance > 200)
        {
            audioS.pitch = 0.5f;
        }
        else if (distance < 1)
        {
            audioS.pitch = 2.5f;
        }
        else
        {
            audioS.pitch = 2.5f - distance * 0.01f;
        }

        //移动过
        if (transform.position != lastPos)
        {
            // lastPos equal to lastlastPos means the object was still before this frame, so the
            // first move after a rest enables the sound.
            if (lastPos == lastlastPos)
            {
                if (!audioS.enabled)
                {
                    audioS.enabled = true;
                }
            }

            lastlastPos = lastPos;
            lastPos = transform.position;
        }
        else
        {
            // Going from moving to still leaves lastPos different from lastlastPos, so the
            // coordinates are spoken once. Making the two equal prevents the announcement
            // repeating while the object stays put.
            if (lastPos != lastlastPos)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0} ， {1}", (int)transform.position.x, (int)transform.position.z), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                lastlastPos = lastPos;
            }
        }
    }
}

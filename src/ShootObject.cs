/*
 * Adds target scores to scoreText when this object hits colliders on layer 11, playing a hit sound
 * at the volume that Start set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShootObject : MonoBehaviour
{
    public Text scoreText;

    private void Start()
    {
        GetComponent<AudioSource>().volume = AudioManager.SoundVolume;
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == 11)
        {
            int parentId = 0;
            // The parent's name holds the score; a name that does not parse leaves 0 and fails the
            // 1–5 check.
            int.TryParse(collider.gameObject.transform.parent.name, out parentId);
            if (parentId > 0 && parentId < 6)
            {
                int allScore = int.Parse(scoreText.text) + int.Parse(collider.gameObject.transform.parent.name);
                scoreText.text = allScore.ToString();
                // Renaming the parent to "0" makes later hits on the same target score nothing.
                collider.gameObject.transform.parent.name = "0";
                AudioManager.PlayAudio("Sound/Skill/1001_hit");
                // For example, "27" plus a parent named "4" gives 31, which reaches 30 and
                // destroys scoreText's parent object.
                if (allScore >= 30) //获取完毕
                {
                    Destroy(scoreText.transform.parent.gameObject);
                }
            }
        }
    }
}

/*
 * Destroys its GameObject on the first frame after the serialized time, in seconds, has passed
 * since Start.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {
    [SerializeField] private float time;
    private float endtime;
    void Start() {
        endtime = Time.time + time;
    }

    void Update() {
        if (Time.time > endtime) {
            Destroy(gameObject);
        }
    }
}

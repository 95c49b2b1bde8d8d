/*
 * Runs small timed effects as coroutines on this component: a delayed callback, a constant-speed
 * move that can report when it finishes, and a short scale-up pulse. Awake stores the component in
 * a static field, and other code reaches it through GetInstance. Until an instance has woken,
 * GetInstance returns null, and when several instances exist the last one to wake is the one
 * returned.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class AnimationMethod : MonoBehaviour 
{
    private static AnimationMethod instance;

    public static AnimationMethod GetInstance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    // 延迟执行
    public void DoInTime(UnityAction callback, float seconds)
    {
        // 延迟执行
        StartCoroutine(DoInTimeStart(callback, seconds));
    }

    IEnumerator DoInTimeStart(UnityAction callback, float seconds)
    {
        // WaitForSeconds counts scaled game time, so a timeScale of 0 holds the callback back
        // indefinitely.
        yield return new WaitForSeconds(seconds);

        if (callback != null)
            callback();
    }

    public void Move(Transform source, Vector3 dest, float speed = 1.0f, UnityAction callback = null)
    {
        // 异步移动
        StartCoroutine(MoveStart(source, dest, speed, callback));
    }

    IEnumerator MoveStart(Transform source, Vector3 dest, float speed, UnityAction callback)
    {
        // Steps once per frame until the position equals dest exactly. MoveTowards never
        // overshoots, so any positive speed lands on dest; for example, speed 2 at 60 fps moves
        // about 0.033 units a frame.
        while (source.position != dest)
        {
            source.position = Vector3.MoveTowards(source.position, dest, speed * Time.deltaTime);

            yield return null;
        }

        if (callback != null)
            callback();
    }



    // 渐宽度
    public void Prominent(Transform transform, float rate = 1.1f)
    {
        StartCoroutine(ProminentStart(transform, rate));
    }

    IEnumerator ProminentStart(Transform transform, float rate)
    {
        Vector3 scale = transform.localScale;
        Vector3 delta = new Vector3(0.05f, 0.05f, 0.05f);
        while (transform.localScale.x < scale.x * rate)
        {
            transform.localScale += delta;

            yield return null;
        }

        // Puts the starting scale back, so the growth is a brief pulse; from scale 1 with rate 1.1
        // it grows 0.05 a frame for about two frames.
        transform.localScale = scale;
    }
}

/*
 * Runs an endless scripted duel between two characters who take turns casting four effects at each
 * other and circle a diamond of four points between exchanges. The only entry is the coroutine
 * started in OnEnable, and OnDisable ends it and hides every effect. All positioning reads the
 * shared posArray, and the four effect transforms are reused for both directions of attack. Each
 * lap moves the pair a quarter turn, fights, and ends with them back at the starting points so the
 * loop can repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YuXuShan : MonoBehaviour
{
    /// <summary>
    /// Both roles must carry an Animator, because Awake fetches it with GetComponent and every
    /// phase calls Play on the result.
    /// </summary>
    [SerializeField] Transform role1;
    [SerializeField] Transform role2;
    /// <summary>
    /// The four effect objects are moved, aimed and toggled by the coroutine rather than created
    /// and destroyed each time.
    /// </summary>
    [SerializeField] Transform jianqi;
    [SerializeField] Transform wolong;
    [SerializeField] Transform qianhua;
    [SerializeField] Transform tianjie;
    /// <summary>
    /// The four points lie 7.5 units from the centre (67.5, 0.1, 80), so opposite indices 0/2 and
    /// 1/3 are 15 units apart and neighbours about 10.6 apart. Each run sends both roles to the
    /// next index, which is a quarter turn around the centre.
    /// </summary>
    Vector3[] posArray;
    Animator ani1;
    Animator ani2;
    /// <summary>
    /// Footstep clip paths, stepped through by index 0 to 3 while the roles run.
    /// </summary>
    string[] paceSound;

    /// <summary>
    /// Unity calls Awake before OnEnable on the same object, so the animators and arrays are ready
    /// when the coroutine starts.
    /// </summary>
    private void Awake()
    {
        ani1 = role1.GetComponent<Animator>();
        ani2 = role2.GetComponent<Animator>();
        posArray = new Vector3[]
        {
            new Vector3(67.5f,0.1f,87.5f),
            new Vector3(75,0.1f,80),
            new Vector3(67.5f,0.1f,72.5f),
            new Vector3(60,0.1f,80)
        };
        paceSound = new string[]
        {
            "Sound/Pace/grass1",
            "Sound/Pace/grass2",
            "Sound/Pace/grass3",
            "Sound/Pace/grass4"
        };
    }

    void OnEnable()
    {
        StartCoroutine(DiziShilian());
    }

    void OnDisable()
    {
        // Stopping can interrupt the sequence while an effect is shown, so all four are hidden
        // here. A later OnEnable restarts from the top, where the roles are snapped back into
        // place.
        StopAllCoroutines();
        jianqi.gameObject.SetActive(false);
        wolong.gameObject.SetActive(false);
        qianhua.gameObject.SetActive(false);
        tianjie.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each lap has four fights and four runs. Two attacks at points 0/2, then a run to 1/3, two
    /// attacks, a run to 2/0, two attacks, a run to 3/1, two attacks, and a run back to 0/2.
    /// </summary>
    IEnumerator DiziShilian()
    {
        // paceTime keeps the time of the last footstep across all runs and is never reset. Each
        // run comes after several seconds of waits, so the first check in a run always passes and
        // a step sounds at once.
        float paceTime = 0;
        int paceId = 0;
        while (true)
        {
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // Setting positions at the top of each lap matches where the last run ends, and also
            // resets the pair after a restart.
            role1.position = posArray[0];
            role2.position = posArray[2];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            yield return new WaitForSeconds(2);
            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B1001", true, role1);
            jianqi.position = role1.position;
            jianqi.LookAt(role2);
            // The delay lets the attack animation start before the projectile appears at the
            // caster.
            yield return new WaitForSeconds(0.8f);
            jianqi.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1001", false, jianqi);
            // The effect is aimed at the target before it moves and then travels in a straight
            // line. At 20 units per second it covers the 15 units between opposite points in about
            // 0.75 s. MoveTowards lands exactly on the target once within one frame's step, so the
            // equality check ends the loop.
            while (jianqi.position != role2.position)
            {
                jianqi.position = Vector3.MoveTowards(jianqi.position, role2.position, 20 * Time.deltaTime);
                yield return null;
            }
            // The hit reaction and sounds begin only when the projectile arrives, so the timing
            // follows its flight rather than a fixed wait.
            jianqi.gameObject.SetActive(false);
            ani2.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/1001_hit", false, role2);
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(2);

            ani2.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/G1006", true, role2);            
            wolong.position = role2.position;
            wolong.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            wolong.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1006", false, wolong);
            while (wolong.position != role1.position)
            {
                wolong.position = Vector3.MoveTowards(wolong.position, role1.position, 20 * Time.deltaTime);
                yield return null;
            }
            wolong.gameObject.SetActive(false);
            ani1.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/1006_hit", false, role1);
            AudioManager.PlayAudio("Voice/Beat/Bbeat2", true, role1);
            yield return new WaitForSeconds(2);

            // Both roles face their next point before moving so the run animation points the way
            // they travel.
            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[1]);
            role2.LookAt(posArray[3]);
            // Each run restarts the footstep cycle at the first clip.
            paceId = 0;
            // Only role1 is tested. role2 covers the same distance at the same speed, about 1.77 s
            // at 6 units per second.
            while (role1.transform.position != posArray[1])
            {
                // A step plays when more than 0.3 s have passed, so at most about three steps
                // sound per second. Both roles play the same clip each step.
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false,role1);
                    AudioManager.PlayAudio(paceSound[paceId], false,role2);
                    paceTime = Time.time;
                    paceId++;
                    // Wraps the index after clip 3 so it stays within paceSound's four entries.
                    if (paceId > 3) paceId = 0;
                }                
                role1.position = Vector3.MoveTowards(role1.position, posArray[1], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[3], 6 * Time.deltaTime);
                yield return null;
            }
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // role2's arrival is not checked, so its position is set exactly before the two turn
            // to face each other.
            role2.position = posArray[3];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            yield return new WaitForSeconds(2);
            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G1001", true, role2);
            jianqi.position = role2.position;
            jianqi.LookAt(role1);
            yield return new WaitForSeconds(0.8f);
            jianqi.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1001", false, jianqi);
            while (jianqi.position != role1.position)
            {
                jianqi.position = Vector3.MoveTowards(jianqi.position, role1.position, 20 * Time.deltaTime);
                yield return null;
            }
            jianqi.gameObject.SetActive(false);
            ani1.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/1001_hit", false, role1);
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(2);

            ani1.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/B1006", true, role1);
            wolong.position = role1.position;
            wolong.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            wolong.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1006", false, wolong);
            while (wolong.position != role2.position)
            {
                wolong.position = Vector3.MoveTowards(wolong.position, role2.position, 20 * Time.deltaTime);
                yield return null;
            }
            wolong.gameObject.SetActive(false);
            ani2.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/1006_hit", false, role2);
            AudioManager.PlayAudio("Voice/Beat/Gbeat2", true, role2);
            yield return new WaitForSeconds(2);

            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[2]);
            role2.LookAt(posArray[0]);
            paceId = 0;            
            while (role1.transform.position != posArray[2])
            {
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3) paceId = 0;
                }              
                role1.position = Vector3.MoveTowards(role1.position, posArray[2], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[0], 6 * Time.deltaTime);
                yield return null;
            }
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            role2.position = posArray[0];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            yield return new WaitForSeconds(2);
            ani1.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/B1007", true, role1);
            // Unlike the projectiles, this effect is placed on the target, not on the caster, and
            // does not travel. The hit follows a fixed 1 s after it appears.
            qianhua.position = role2.position;
            qianhua.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            qianhua.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1007", false, qianhua);
            yield return new WaitForSeconds(1f);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(1f);
            // The effect stays visible for 2 s in total and is hidden before the counterattack.
            qianhua.gameObject.SetActive(false);

            ani2.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/G1009", true, role2);
            // The counterattack effect is likewise placed on its target, role1, and its timing
            // uses fixed waits.
            tianjie.position = role1.position;
            tianjie.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            tianjie.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1009", false, tianjie);
            yield return new WaitForSeconds(1f);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(1f);
            tianjie.gameObject.SetActive(false);
            // This extra pause separates the last hit from the run that follows.
            yield return new WaitForSeconds(2);

            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[3]);
            role2.LookAt(posArray[1]);
            paceId = 0;
            while (role1.transform.position != posArray[3])
            {
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3) paceId = 0;
                }                
                role1.position = Vector3.MoveTowards(role1.position, posArray[3], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[1], 6 * Time.deltaTime);
                yield return null;
            }
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // As after the other runs, role2 is placed exactly on its point before the roles face
            // each other.
            role2.position = posArray[1];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            yield return new WaitForSeconds(2);
            ani2.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/G1007", true, role2);
            // These attacks mirror the pair at points 2/0 with the roles swapped. Each effect
            // again appears on the target.
            qianhua.position = role1.position;
            qianhua.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            qianhua.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1007", false, qianhua);
            yield return new WaitForSeconds(1f);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(1f);
            qianhua.gameObject.SetActive(false);

            ani1.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/B1009", true, role1);
            tianjie.position = role2.position;
            tianjie.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            tianjie.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/1009", false, tianjie);
            yield return new WaitForSeconds(1f);
            ani2.Play("hit");            
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(1f);
            tianjie.gameObject.SetActive(false);
            yield return new WaitForSeconds(2);

            // The last run returns role1 to index 0 and role2 to index 2. These are the positions
            // the loop head sets, so the next lap starts without a visible jump.
            ani1.Play("run0");
            ani2.Play("run0");            
            role1.LookAt(posArray[0]);
            role2.LookAt(posArray[2]);
            paceId = 0;
            while (role1.transform.position != posArray[0])
            {
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3) paceId = 0;
                }                
                // The speed is scaled by Time.deltaTime, so run length depends on distance, not
                // frame rate.
                role1.position = Vector3.MoveTowards(role1.position, posArray[0], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[2], 6 * Time.deltaTime);
                yield return null;
            }
        }
    }
}

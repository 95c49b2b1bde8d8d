/*
 * Runs an endless scripted duel between two characters for as long as the component is enabled.
 * OnEnable starts one coroutine that puts the characters on opposite corners of a square of four
 * points. They trade two skills, then both run a quarter turn round the square, and this repeats
 * four times per loop. Four effect objects are moved, aimed, shown and hidden for each skill, with
 * animations and audio keyed to timed waits. OnDisable stops the coroutine and hides every effect,
 * so the next enable restarts the sequence from the top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HuoYunShan : MonoBehaviour
{
    /// <summary>
    /// The two fighters; Awake reads an Animator from each, so both need one.
    /// </summary>
    [SerializeField]
    private Transform role1;
    [SerializeField]
    private Transform role2;
    /// <summary>
    /// Effect objects whose position and rotation are overwritten before each use; the script only
    /// toggles whether they are visible.
    /// </summary>
    [SerializeField]
    private Transform huogong;
    [SerializeField]
    private Transform shipo;
    [SerializeField]
    private Transform feihuo;
    [SerializeField]
    private Transform benglie;

    //某个动作需要移动到的坐标点
    private Vector3[] posArray;
    //角色的动画播放器
    private Animator ani1;
    private Animator ani2;
    //脚步声音
    private string[] paceSound;

    private void Awake()
    {
        ani1 = role1.GetComponent<Animator>();
        ani2 = role2.GetComponent<Animator>();
        // Four corners at distance 7.5 around the point (72.5, 0.1, 150); indices 0 and 2 are
        // opposite, as are 1 and 3, so the fighters always stand 15 units apart.
        posArray = new Vector3[4] { new Vector3(80f, 0.1f, 150f), new Vector3(72.5f, 0.1f, 142.5f), new Vector3(65f, 0.1f, 150f), new Vector3(72.5f, 0.1f, 157.5f) };
        // Footstep clip paths, played in order 0, 1, 2, 3 and then from 0 again during each run.
        paceSound = new string[4] { "Sound/Pace/dirt1", "Sound/Pace/dirt2", "Sound/Pace/dirt3", "Sound/Pace/dirt4" };
    }

    private void OnEnable()
    {
        // Because OnDisable stops all coroutines, each enable starts a fresh loop from its first
        // step.
        StartCoroutine(DiziShilian());
    }

    private void OnDisable()
    {
        // Stopping mid-attack can leave an effect visible, so all four are hidden after the
        // coroutine is stopped.
        StopAllCoroutines();
        huogong.gameObject.SetActive(false);
        shipo.gameObject.SetActive(false);
        feihuo.gameObject.SetActive(false);
        benglie.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each pass of the outer loop is four rounds of two attacks followed by a run; role1 visits
    /// corners 0, 1, 2, 3 while role2 takes the opposite ones 2, 3, 0, 1.
    /// </summary>
    private IEnumerator DiziShilian()
    {
        // paceTime lives across all runs and loops; it starts at 0, and nine seconds of waits come
        // before the first run, so the first footstep plays at once.
        float paceTime = 0;
        int paceId = 0;
        while(true)
        {
            //角色1休息，角色2休息
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            //角色1准备1位置，角色2准备3位置
            role1.position = posArray[0];
            role2.position = posArray[2];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            // Both idle for two seconds before the first attack.
            yield return new WaitForSeconds(2);
            //角色1使用sr4001，角色2受击
            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B4001", true, role2);
            // The effect is placed on the target and faced toward the attacker; it appears after
            // 0.5 s, the hit plays 1 s later and the effect is hidden 1 s after that, so each such
            // attack takes 2.5 s.
            huogong.position = role2.position;
            huogong.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            huogong.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4001", false, huogong);
            yield return new WaitForSeconds(1);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(1);
            huogong.gameObject.SetActive(false);
            //角色2使用sr4006，角色1受击
            ani2.Play("Attack3");
            AudioManager.PlayAudio("Voice/Skill/G4006", true, role2);
            shipo.position = role1.position;
            shipo.LookAt(role2);
            // The delays here are 0.8 s and 0.7 s, so the hit still lands 1.5 s after the attack
            // starts, as with the other skills.
            yield return new WaitForSeconds(0.8f);
            shipo.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4006", false, shipo);
            yield return new WaitForSeconds(0.7f);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat2", true, role1);
            yield return new WaitForSeconds(1);
            shipo.gameObject.SetActive(false);

            //角色1移动到2位置
            yield return new WaitForSeconds(2);
            ani1.Play("run0");
            ani2.Play("run0");
            // Facing is set once, because each run is a straight line to the next corner.
            role1.LookAt(posArray[1]);
            role2.LookAt(posArray[3]);
            // paceId is reset so every run starts from the first footstep clip.
            paceId = 0;
            // Only role1 is tested; Unity's Vector3 inequality is approximate, and MoveTowards
            // returns the exact target once it is within one step, so the loop ends. At 6 units
            // per second the 10.6-unit edge takes about 1.8 s.
            while(role1.transform.position != posArray[1])
            {
                // Throttles footsteps to one clip per character at most every 0.3 s; a 1.8 s run
                // plays about six clips.
                if(Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    // Wraps the index after 3 so it stays inside the four-entry paceSound array.
                    if(paceId > 3)
                    {
                        paceId = 0;
                    }
                }
                // The step is scaled by deltaTime, so the speed is the same at any frame rate.
                role1.position = Vector3.MoveTowards(role1.position, posArray[1], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[3], 6 * Time.deltaTime);
                yield return null;
            }
            //角色1准备2位置，角色2准备4位置
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // role2 is snapped to its corner because the loop ends on role1 alone; both cover
            // equal distances at equal speed, so any gap is tiny.
            role2.position = posArray[3];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            yield return new WaitForSeconds(2);
            //角色2使用sr4001，角色1受击
            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G4001", true, role1);
            // The mirror of the first attack, with role1 as the target.
            huogong.position = role1.position;
            huogong.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            huogong.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4001", false, huogong);
            yield return new WaitForSeconds(1);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(1);
            huogong.gameObject.SetActive(false);
            //角色1使用sr4006，角色2受击
            ani1.Play("Attack3");
            AudioManager.PlayAudio("Voice/Skill/B4006", true, role1);
            // Same timing as the earlier shipo attack, with the roles swapped.
            shipo.position = role2.position;
            shipo.LookAt(role1);
            yield return new WaitForSeconds(0.8f);
            shipo.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4006", false, shipo);
            yield return new WaitForSeconds(0.7f);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat2", true, role2);
            yield return new WaitForSeconds(1);
            shipo.gameObject.SetActive(false);

            //角色1移动到3位置
            yield return new WaitForSeconds(2);
            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[2]);
            role2.LookAt(posArray[0]);
            paceId = 0;
            while (role1.transform.position != posArray[2])
            {
                if(Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3)
                    {
                        paceId = 0;
                    }
                }
                role1.position = Vector3.MoveTowards(role1.position, posArray[2], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[0], 6 * Time.deltaTime);
                yield return null;
            }
            //角色1准备3位置，角色2准备1位置
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // role2 is snapped for the same reason as after the first run.
            role2.position = posArray[0];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            yield return new WaitForSeconds(2);
            //角色1使用4008，角色2受击
            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B4008", true, role1);
            // feihuo starts at the attacker and flies to the target instead of appearing on it.
            feihuo.position = role1.position;
            feihuo.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            feihuo.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4008", false, feihuo);
            // The projectile moves 20 units per second, so the 15-unit gap takes about 0.75 s; the
            // target is compared each frame, but it does not move during this step.
            while (feihuo.position != role2.position)
            {
                feihuo.position = Vector3.MoveTowards(feihuo.position, role2.position, 20 * Time.deltaTime);
                yield return null;
            }
            // The projectile is hidden on arrival, and the hit reaction and impact sound then play
            // on the target.
            feihuo.gameObject.SetActive(false);
            ani2.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/4008_hit", false, role2);
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(2);
            //角色2使用sr4009，角色1受击
            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G4009", true, role2);
            // benglie is placed on the target like huogong and uses the same 0.5 s, 1 s, 1 s
            // timing.
            benglie.position = role1.position;
            benglie.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            benglie.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4009", false, benglie);
            yield return new WaitForSeconds(1);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat2", true, role1);
            yield return new WaitForSeconds(1);
            benglie.gameObject.SetActive(false);

            //角色1移动到4位置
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
                    if (paceId > 3)
                    {
                        paceId = 0;
                    }
                }
                role1.position = Vector3.MoveTowards(role1.position, posArray[3], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[1], 6 * Time.deltaTime);
                yield return null;
            }
            //角色1准备4位置，角色2准备2位置
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // role2 is snapped to corner 1 after the third run.
            role2.position = posArray[1];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);
            yield return new WaitForSeconds(2);
            //角色2使用sr4008，角色1受击
            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G4008", true, role2);
            // The mirror of the earlier projectile attack, launched from role2 toward role1.
            feihuo.position = role2.position;
            feihuo.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            feihuo.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4008", false, feihuo);
            while (feihuo.position != role1.position)
            {
                feihuo.position = Vector3.MoveTowards(feihuo.position, role1.position, 20 * Time.deltaTime);
                yield return null;
            }
            feihuo.gameObject.SetActive(false);
            ani1.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/4008_hit", false, role1);
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(2);
            //角色1使用sr4009，角色2受击
            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B4009", true, role1);
            // The last attack of the loop, with role2 as the target.
            benglie.position = role2.position;
            benglie.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            benglie.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/4009", false, benglie);
            yield return new WaitForSeconds(1);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat2", true, role2);
            yield return new WaitForSeconds(1);
            benglie.gameObject.SetActive(false);

            //角色1移动到1位置
            yield return new WaitForSeconds(2);
            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[0]);
            role2.LookAt(posArray[2]);
            paceId = 0;
            // This run brings role1 back to corner 0, so the next loop's position reset at the top
            // changes almost nothing.
            while (role1.transform.position != posArray[0])
            {
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3)
                    {
                        paceId = 0;
                    }
                }
                role1.position = Vector3.MoveTowards(role1.position, posArray[0], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[2], 6 * Time.deltaTime);
                yield return null;
            }
        }
    }
}

/*
 * Runs an endless two-character sparring show with projectile and area effects, and hosts a stone
 * NPC whose recorded notes live on the server. Awake caches the animators, builds four waypoints
 * and the footstep clips, registers the NPC and sends code 101 through the same request used for
 * note edits. OnEnable starts the sparring coroutine by name and OnDisable stops it and hides the
 * effects. The stone's dialog handlers end in SendDuyin with a byte code: 0–5 add that note, 99
 * deletes and 100 clears. Play replays the stored note string as flute clips, cancelling any
 * earlier playback first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 荔境·月花琳之浴额外演出和渡音石
/// </summary>
public class YueHuaLin : MonoBehaviour
{
    /// <summary>
    /// Indexed by note code: 0 is the blank (rest) entry and 1–5 are the five named notes, matching
    /// the digits stored in DuyinNotes and the codes sent by SendDuyin.
    /// </summary>
    private string[] cnnotes = { "空", "宫", "商", "角", "徵", "羽" };
    private string[] ennotes = { "Blank", "Gong", "Shang", "Jue", "Zhi", "Yu" };
    /// <summary>
    /// Evaluated on every read, so a language switch shows up in the next menu or prompt built.
    /// </summary>
    private string[] notes => PlatformAdaptManage.GetInstance.UseEnglish ? ennotes : cnnotes;
    [SerializeField]
    private Transform role1;
    [SerializeField]
    private Transform role2;
    [SerializeField]
    private Transform chiyu;
    [SerializeField]
    private Transform qingteng;
    [SerializeField]
    private Transform ziran;
    [SerializeField]
    private Transform fengwu;
    /// <summary>
    /// Corners of a square rotated 45° around (97.5, 155), each 7.5 units from the centre; indices
    /// 0/2 and 1/3 face each other 15 units apart, and adjacent corners are about 10.61 apart.
    /// </summary>
    private Vector3[] posArray;
    private Animator ani1;
    private Animator ani2;
    /// <summary>
    /// Cycled in order 0..3 by the walking loops in DiziShilian.
    /// </summary>
    private string[] paceSound;
    [SerializeField]
    private NpcTrigger duyinNpc;


    void Awake()
    {
        ani1 = role1.GetComponent<Animator>();
        ani2 = role2.GetComponent<Animator>();
        posArray = new Vector3[] {
            new Vector3(105, 0.1f, 155),
            new Vector3(97.5f, 0.1f, 155-7.5f),
            new Vector3(90, 0.1f, 155),
            new Vector3(97.5f, 0.1f, 155+7.5f)};
        paceSound = new string[]
        {
            "Sound/Pace/dirt1",
            "Sound/Pace/dirt2",
            "Sound/Pace/dirt3",
            "Sound/Pace/dirt4",
        };

        duyinNpc.onClick.AddListener(OnDuyin);
        // The NPC is registered under id 101 before that same value is sent as a note code, which
        // lies outside the add (0–5), delete (99) and clear (100) codes.
        Global.GetInstance.Fairyland.AddNpc(101, duyinNpc, true);
        SendDuyin(101);
    }

    void OnEnable()
    {
        // Started by string name so OnDisable can stop it with StopCoroutine(string); each enable
        // restarts the show from the first exchange.
        StartCoroutine("DiziShilian");
    }

    void OnDisable()
    {
        StopCoroutine("DiziShilian");
        // The coroutine can be stopped mid-flight with an effect still visible, so all four are
        // hidden here to leave a clean state for the next enable.
        chiyu.gameObject.SetActive(false);
        qingteng.gameObject.SetActive(false);
        ziran.gameObject.SetActive(false);
        fengwu.gameObject.SetActive(false);
    }

    /// <summary>
    /// One loop pass is four exchanges separated by runs. role1 goes around the square through
    /// corners 0→1→2→3→0 and role2 through 2→3→0→1→2, so the pair always stand on opposite corners.
    /// The first two exchanges use travelling projectiles (chiyu, qingteng) and the last two use
    /// effects placed at the target (ziran, fengwu).
    /// </summary>
    IEnumerator DiziShilian()
    {
        // paceTime survives across runs so footstep spacing carries over, while paceId is reset to
        // 0 at the start of each run.
        float paceTime = 0;
        int paceId = 0;
        while (true)
        {
            ani1.Play("atkidle");
            ani2.Play("atkidle");
            role1.position = posArray[0];
            role2.position = posArray[2];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);

            yield return new WaitForSeconds(2);
            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B2011", true, role1);
            chiyu.position = role1.position;
            chiyu.LookAt(role2);

            yield return new WaitForSeconds(0.8f);
            chiyu.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2011", false, chiyu);

            // Exact equality works because MoveTowards returns the target itself once it is within
            // one step. At 20 units/s the 15-unit gap takes about 0.75 s, and role2 stays still
            // meanwhile.
            while (chiyu.position != role2.position)
            {
                chiyu.position = Vector3.MoveTowards(chiyu.position, role2.position, 20 * Time.deltaTime);
                yield return null;
            }
            chiyu.gameObject.SetActive(false);
            ani2.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/2011_hit", false, role2);
            AudioManager.PlayAudio("Voice/Beat/Gbeat2", true, role2);

            yield return new WaitForSeconds(2);
            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G2001", true, role2);
            qingteng.position = role2.position;
            qingteng.LookAt(role1);

            yield return new WaitForSeconds(0.8f);
            qingteng.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2001", false, qingteng);

            while (qingteng.position != role1.position)
            {
                qingteng.position = Vector3.MoveTowards(qingteng.position, role1.position, 20 * Time.deltaTime);
                yield return null;
            }
            qingteng.gameObject.SetActive(false);
            ani1.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/2001_hit", false, role1);
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);

            yield return new WaitForSeconds(2);
            ani1.Play("run0");
            ani2.Play("run0");

            role1.LookAt(posArray[1]);
            role2.LookAt(posArray[3]);

            paceId = 0;
            // Only role1 is tested because both roles cover the same 10.61-unit diagonal at 6
            // units/s (about 1.77 s), so they arrive together.
            while (role1.transform.position != posArray[1])
            {
                // A footstep plays on both roles once more than 0.3 s has passed since the last
                // one, and the clip index wraps 3→0.
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3)
                        paceId = 0;
                }
                role1.position = Vector3.MoveTowards(role1.position, posArray[1], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[3], 6 * Time.deltaTime);
                yield return null;
            }


            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // role2 is snapped to its corner so the LookAt calls below use the exact endpoint even
            // if it landed a frame apart from role1.
            role2.position = posArray[3];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);

            yield return new WaitForSeconds(2);
            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G2011", true, role2);
            chiyu.position = role2.position;
            chiyu.LookAt(role1);

            yield return new WaitForSeconds(0.8f);
            chiyu.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2011", false, chiyu);

            while (chiyu.position != role1.position)
            {
                chiyu.position = Vector3.MoveTowards(chiyu.position, role1.position, 20 * Time.deltaTime);
                yield return null;
            }
            chiyu.gameObject.SetActive(false);
            ani1.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/2011_hit", false, role1);
            AudioManager.PlayAudio("Voice/Beat/Bbeat2", true, role1);

            yield return new WaitForSeconds(2);
            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B2001", true, role1);
            qingteng.position = role1.position;
            qingteng.LookAt(role2);

            yield return new WaitForSeconds(0.8f);
            qingteng.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2001", false, qingteng);

            while (qingteng.position != role2.position)
            {
                qingteng.position = Vector3.MoveTowards(qingteng.position, role2.position, 20 * Time.deltaTime);
                yield return null;
            }
            qingteng.gameObject.SetActive(false);
            ani2.Play("hit");
            AudioManager.PlayAudio("Sound/Skill/2001_hit", false, role2);
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);

            yield return new WaitForSeconds(2);
            ani1.Play("run0");
            ani2.Play("run0");

            role1.LookAt(posArray[2]);
            role2.LookAt(posArray[0]);
            // Second run: role1 moves from corner 1 to 2 while role2 moves from 3 to 0.
            paceId = 0;
            while (role1.transform.position != posArray[2])
            {
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3)
                        paceId = 0;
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
            AudioManager.PlayAudio("Voice/Skill/B2007", true, role1);
            // Unlike the projectiles, ziran is placed on the target and shown 0.5 s later. The hit
            // lands 1 s after that, and the effect is hidden 1 s later again.
            ziran.position = role2.position;
            ziran.LookAt(role1);

            yield return new WaitForSeconds(0.5f);
            ziran.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2007", false, ziran);
            yield return new WaitForSeconds(1);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(1);
            ziran.gameObject.SetActive(false);

            ani2.Play("Attack3");
            AudioManager.PlayAudio("Voice/Skill/G2009", true, role2);
            // fengwu is also placed on the target (role1) here: it shows 1 s after Attack3 starts
            // and the hit lands 1 s later.
            fengwu.position = role1.position;
            fengwu.LookAt(role2);
            yield return new WaitForSeconds(1);
            fengwu.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2009", false, fengwu);
            yield return new WaitForSeconds(1);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat2", true, role1);
            yield return new WaitForSeconds(1);
            fengwu.gameObject.SetActive(false);

            yield return new WaitForSeconds(2);
            ani1.Play("run0");
            ani2.Play("run0");

            role1.LookAt(posArray[3]);
            role2.LookAt(posArray[1]);
            paceId = 0;
            // Third run: role1 goes from corner 2 to 3 and role2 from 0 to 1.
            while (role1.transform.position != posArray[3])
            {
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3)
                        paceId = 0;
                }
                role1.position = Vector3.MoveTowards(role1.position, posArray[3], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[1], 6 * Time.deltaTime);
                yield return null;
            }

            ani1.Play("atkidle");
            ani2.Play("atkidle");
            role2.position = posArray[1];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);

            yield return new WaitForSeconds(2);
            ani2.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/G2007", true, role2);
            ziran.position = role1.position;
            ziran.LookAt(role2);

            yield return new WaitForSeconds(0.5f);
            ziran.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2007", false, ziran);
            yield return new WaitForSeconds(1);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(1);
            ziran.gameObject.SetActive(false);

            ani1.Play("Attack3");
            AudioManager.PlayAudio("Voice/Skill/B2009", true, role1);
            fengwu.position = role2.position;
            fengwu.LookAt(role1);
            yield return new WaitForSeconds(1);
            fengwu.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/2009", false, fengwu);
            yield return new WaitForSeconds(1);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat2", true, role2);
            yield return new WaitForSeconds(1);
            fengwu.gameObject.SetActive(false);

            yield return new WaitForSeconds(2);
            ani1.Play("run0");
            ani2.Play("run0");

            role1.LookAt(posArray[0]);
            role2.LookAt(posArray[2]);
            paceId = 0;
            // Last run returns both roles to their starting corners, 0 and 2, so the next pass
            // begins where the first did.
            while (role1.transform.position != posArray[0])
            {
                if (Time.time - paceTime > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);
                    paceTime = Time.time;
                    paceId++;
                    if (paceId > 3)
                        paceId = 0;
                }
                role1.position = Vector3.MoveTowards(role1.position, posArray[0], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[2], 6 * Time.deltaTime);
                yield return null;
            }
        }
    }

    private void OnDuyin()
    {
        // The note string is read when the dialog is built, so it reflects the state at the moment
        // the stone was clicked.
        GameBase.CreateDialog(obj =>
        {
            obj.SetContent("渡音石", "一个可以记录最多500个音符的石头，当前记录了以下音符：\n" + Global.GetInstance.Fairyland.DuyinNotes, true, null,
                "Du Yin Stone", "A stone that can record up to 500 notes, currently records the following notes:\n" + Global.GetInstance.Fairyland.DuyinNotes);
            obj.AddOption("添加音符", OnAddNote, "Add a note");
            obj.AddOption("删除音符", OnDelNote, "Remove a note");
            obj.AddOption("清空音符", OnClearNote, "Clear all notes");
            obj.AddOption("查看记录", OnLog, "View records");
        });
    }

    private void OnAddNote()
    {
        GameBase.CreateDialog(obj =>
        {
            obj.SetContent("渡音石", "请选择要添加的音符", true, null,
                "Du Yin Stone", "Please select the note to add");
            // Each option label shows the note name and its code, e.g. "Gong(1)" or "空(0)".
            for (int i = 0; i < notes.Length; i++)
            {
                // Copies the loop variable so each lambda captures its own code; capturing i
                // directly would give every option the value it holds after the loop ends.
                int idx = i;
                obj.AddOption(
                    notes[i] + "(" + i + ")",
                    () => OnAddNote(idx));
            }
        });
    }

    /// <summary>
    /// Builds a confirmation prompt for adding note idx. Code 0 mentions only the spirit-stone
    /// cost. Codes 1–5 also show the count of bag item 13390+idx, e.g. Shang (2) reads item 13392.
    /// </summary>
    private void OnAddNote(int idx)
    {
        string txt;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            if (idx == 0) txt = $"Adding a note {notes[idx]} requires 750 spirit stones, and you have {Global.GetInstance.Fairyland.Lingshi} spirit stones. Are you sure you want to continue?";
            else txt = $"Adding a note {notes[idx]} requires 5 Fragmentary Note - {notes[idx]} and 750 spirit stones. You have {Global.GetInstance.Fairyland.GetBagItemNum(13390 + idx)} Fragmentary Note - {notes[idx]} and {Global.GetInstance.Fairyland.Lingshi} spirit stones. Are you sure you want to continue?";

        }
        else
        {
            if (idx == 0) txt = $"添加音符{notes[idx]}需要750灵石，你拥有{Global.GetInstance.Fairyland.Lingshi}灵石，你确定要继续吗？";
            else txt = $"添加音符{notes[idx]}需要5个残音·{notes[idx]}和750灵石，你拥有{Global.GetInstance.Fairyland.GetBagItemNum(13390 + idx)}个残音·{notes[idx]}和{Global.GetInstance.Fairyland.Lingshi}灵石，你确定要继续吗？";
        }

        // The note is sent only from the confirm callback, as a single byte; the text argument
        // passed to the callback is ignored.
        Global.GetInstance.Fairyland.UseItemPasswordSure(txt, (text) =>
        {
            SendDuyin((byte)idx);
        });
    }

    private void OnDelNote()
    {
        // Confirming sends code 99; the English prompt is passed as the fourth argument alongside
        // the Chinese one.
        Global.GetInstance.Fairyland.UseItemPasswordSure($"删除最后一个音符{notes[0]}需要750灵石，你拥有{Global.GetInstance.Fairyland.Lingshi}灵石，你确定要继续吗？",
            (text) =>
            {
                SendDuyin(99);
            }, false, $"Removing the last note {notes[0]} requires 750 spirit stones, and you have {Global.GetInstance.Fairyland.Lingshi} spirit stones. Are you sure you want to continue?");
    }

    private void OnClearNote()
    {
        // Confirming sends code 100; this prompt quotes the Xianshi balance rather than Lingshi.
        Global.GetInstance.Fairyland.UseItemPasswordSure($"清空所有音符需要200仙石，你拥有{Global.GetInstance.Fairyland.Xianshi}仙石，你确定要继续吗？",
            (text) =>
            {
                SendDuyin(100);
            }, false, $"Clearing all notes requires 200 Immortal Stone, and you have {Global.GetInstance.Fairyland.Xianshi} Immortal Stone. Are you sure you want to continue?");
    }

    private void OnLog()
    {
        // Sends request 3553 with no parameters; whatever shows the record list handles the reply.
        Global.GetInstance.FairylandNet.Send(3553);
    }

    /// <summary>
    /// Every note edit and the startup call go through request 3552 with a single "note" field, and
    /// the result of SendReplyAsync is not awaited here.
    /// </summary>
    private void SendDuyin(byte note)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["note"] = note;
        Global.GetInstance.FairylandNet.SendReplyAsync(3552, null, actionParam);
    }

    //演奏渡音石曲子
    Coroutine playTask;
    public void Play()
    {
        // Stopping the previous run first keeps at most one playback running on this component.
        if (playTask != null)
            StopCoroutine(playTask);
        playTask = StartCoroutine(PlayIEnumerator());
    }

    public IEnumerator PlayIEnumerator()
    {
        while (true)
        {
            // Re-read on every pass, so edits made during playback take effect on the next
            // repetition; an empty string ends the coroutine.
            string notes = Global.GetInstance.Fairyland.DuyinNotes;
            if (notes.Length == 0)
                yield break;
            for (int i = 0; i < notes.Length; i++)
            {
                // The character '0' is the blank note: no sound plays, but it still takes its 0.5
                // s slot. Other characters form the clip path directly, e.g. '3' plays
                // "Sound/Flute/3".
                if (notes[i] != '0')
                {
                    AudioManager.PlayAudio("Sound/Flute/" + notes[i], false, duyinNpc.transform, 0, null, null, false);
                }
                yield return new WaitForSeconds(0.5f);
            }
            // Example: "1203" plays 1, 2, a rest and 3 over 2 s, then waits 5 s before reading the
            // notes again.
            yield return new WaitForSeconds(5f);
        }
    }
}

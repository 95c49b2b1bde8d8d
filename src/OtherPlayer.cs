/*
 * Drives another player's avatar in the scene. MoveRole restarts a coroutine that moves the
 * transform toward a target snapped to the navmesh. Update plays idle animations once the position
 * has not changed for over half a second, and keeps a name label over the body while the renderer
 * is drawn and the camera is within 40 units. SetHorse loads a mount model asynchronously and
 * raises the Body child to sit on it. ShowChat shows a message on the label for three seconds.
 * Init must run first, because it fetches the Animator that movement and Update use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(UnityEngine.EventSystems.EventTrigger))]
public class OtherPlayer : FootSound
{
    public void Init()
    {
        isMyRole = false;
        animator = GetComponent<Animator>();

        UnityEngine.EventSystems.EventTrigger trigger = GetComponent<UnityEngine.EventSystems.EventTrigger>();
        UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry();
        entry.eventID = (UnityEngine.EventSystems.EventTriggerType.PointerClick);
        // The GameObject's name must be a number, or int.Parse throws when the avatar is clicked.
        entry.callback.AddListener((data) => { ChatEnc.ReqRoleInfo(int.Parse(name)); });
        trigger.triggers.Add(entry);
    }

    Vector3 lastFootSoundPos;
    Animator animator;
    private Coroutine task;
    public GameObject roleName;
    bool isInField = false;//是否在摄像机视野

    bool isidle = false;
    Vector3 lastPos;
    float idleTime = 0;

    //#region 移动
    public void MoveRole(float x, float y, byte v, short dir)
    {
        // Only one Moving coroutine runs at a time, so a new target cancels the walk already in
        // progress.
        if (task != null)
        {
            StopCoroutine(task);
            task = null;
        }
        task = StartCoroutine(Moving(x, y, v, dir));
    }
    //玩家移动 v=0原地转向
    IEnumerator Moving(float x, float y, byte v, short dir)
    {
        Vector3 dest = new Vector3(x, 0, y);
        // The target is moved to the nearest navmesh point within 10 units, or left as is if there
        // is none.
        RectPos(ref dest);
        if (System.Math.Abs(transform.position.x - dest.x) >= 0.0001F || System.Math.Abs(transform.position.z - dest.z) >= 0.0001F)
        {
            transform.LookAt(new Vector3(dest.x, transform.position.y, dest.z));

            // A zero speed, or a jump longer than 10 units, places the avatar at the target at
            // once instead of walking there.
            if (v == 0 || Vector3.Distance(transform.position, dest) > 10)
            {
                transform.position = dest;
                yield break;
            }
            if (horseId > 0)
            {
                animator.Play("riderun");
                if (horse != null) horse.GetComponent<Animator>().Play("run");
            }
            else
            {
                animator.Play("run1");
            }
            // Only x and z are compared, so a height difference never keeps the loop running.
            while (System.Math.Abs(transform.position.x - dest.x) >= 0.0001F || System.Math.Abs(transform.position.z - dest.z) >= 0.0001F)
            {
                // The step is v times 0.5 units per second. For example, v=4 gives 2 units/s, so 6
                // units take about 3 s. Each step is snapped to the navmesh again.
                Vector3 p = Vector3.MoveTowards(transform.position, dest, v * Time.deltaTime * 0.5f);
                RectPos(ref p);
                transform.position = p;
                yield return null;
            }
        }
    }

    private void Update()
    {
        // Nothing is updated while the environment is still loading.
        if (GameEnvironment.GetInstance != null && !GameEnvironment.GetInstance.isLoadend)
        {
            return;
        }

        //名字
        if (roleName != null)
        {
            // isInField is set by OnWillRenderObject and cleared below, so the label shows only if
            // the renderer was drawn since the last Update.
            if (isInField && RoleController.GetInstance.roleCamera != null && Vector3.Distance(RoleController.GetInstance.roleCamera.transform.position, transform.position) < 40f)
            {
                if (horseId == 0)
                {
                    roleName.transform.position = RoleController.GetInstance.roleCamera.WorldToScreenPoint(transform.Find("Body").position + nameNormalHeight);
                }
                else
                {
                    roleName.transform.position = RoleController.GetInstance.roleCamera.WorldToScreenPoint(transform.Find("Body").position + nameHorseHeight);
                }
                roleName.gameObject.SetActive(true);
            }
            else
            {
                roleName.gameObject.SetActive(false);
            }
        }
        //玩家角色动作
        isInField = false;

        // idleTime grows only while the position is exactly unchanged between frames.
        if (transform.position == lastPos)
        {
            idleTime += Time.deltaTime;
        }
        else
        {
            idleTime = 0;
            isidle = false;
        }
        lastPos = transform.position;

        if (idleTime > 0.5f)
        {
            if (horseId > 0)
            {
                animator.Play("rideidle");
                if (horse != null) horse.GetComponent<Animator>().Play("idle");
            }
            else
            {
                // About one frame in 300 plays idle2. While idle2 is playing, idle1 is not forced,
                // so idle2 can finish.
                if (Random.Range(0, 300) == 0)
                {
                    animator.Play("idle2");
                }
                else
                {
                    if (!animator.GetCurrentAnimatorStateInfo(0).IsName("idle2"))
                    {
                        animator.Play("idle1");
                    }
                }
            }
        }
    }

    private void OnDisable()
    {
        isInField = false;
        if (roleName != null)
        {
            roleName.SetActive(false);
        }
    }

    /// <summary>
    /// Unity calls this for each camera about to render this object.
    /// </summary>
    private void OnWillRenderObject()
    {
        isInField = true;
    }

    /// <summary>
    /// The name label is a separate object, so it is destroyed along with the avatar.
    /// </summary>
    private void OnDestroy()
    {
        GameObject.Destroy(roleName);
    }

    public void SetHorse(byte horseId)
    {
        // The comparison is made before HorseId is assigned, so an unchanged mount returns early
        // without reloading the model.
        bool b = horseId == this.horseId;
        HorseId = horseId;
        if (b) return;
        //销毁
        if (horse != null)
        {
            GameObject.Destroy(horse);
            horse = null;
        }

        if (horseId > 0)
        {
            transform.Find("Body").localPosition = new Vector3(0, HorseData.GetInstance.GetPlayerY(horseId), 0);
            // The load completes later. Its callback creates the horse as a child, places it using
            // the per-mount offsets and starts the riding idle animation.
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", HorseData.GetInstance.GetModel(horseId), (obj) =>
            {
                horse = Instantiate(obj, transform) as GameObject;
                horse.transform.localPosition = new Vector3(HorseData.GetInstance.GetHorseX(horseId), HorseData.GetInstance.GetHorseY(horseId), HorseData.GetInstance.GetHorseZ(horseId));
                horse.GetComponent<Animator>().Play("idle");
                horse.GetComponent<FootSound>().HorseId = horseId;
                horse.GetComponent<FootSound>().isMyRole = false;
                animator.Play("rideidle");
            });
        }
        else
        {
            //位置更新
            transform.Find("Body").localPosition = Vector3.zero;
            animator.Play("idle1");
        }
    }

    Vector3 nameNormalHeight = new Vector3(0, 2, 0);
    Vector3 nameHorseHeight = new Vector3(0, 3, 0);
    public void ShowChat(string msg)
    {
        if (roleName == null) { return; }
        // Stopping by name restarts the three-second timer for each new message.
        StopCoroutine("ShowWait");
        roleName.transform.Find("Chat/Text").GetComponent<Text>().text = msg;
        StartCoroutine("ShowWait");
    }

    IEnumerator ShowWait()
    {
        roleName.transform.Find("Chat").gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        roleName.transform.Find("Chat").gameObject.SetActive(false);
    }

    //坐标粗略检测
    public static void RectPos(ref Vector3 pos)
    {
        UnityEngine.AI.NavMeshHit hit;
        if (UnityEngine.AI.NavMesh.SamplePosition(pos, out hit, 10, 1))
        {
            pos = hit.position;
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Untagged avatars ignore trigger contacts.
        if (this.tag.Equals("Untagged"))
        {
            return;
        }
        // If the label's battle marker is showing and its name differs from the local faction
        // name, an in-battle notice is shown.
        if (roleName.transform.Find("battle").gameObject.activeSelf)
        {
            if (roleName.transform.Find("OtherName").GetComponent<UnityEngine.UI.Text>().text != Global.GetInstance.Fairyland.factionName)
            {
                GameBase.Msg("对方正在战斗中", "The opponent is currently in battle");
            }
            return;
        }
    }
}

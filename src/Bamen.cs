/*
 * Runs a scene layer that hosts two minigames on top of the shared FubenLayer setup. Init fills
 * the start and normal action tables so lights 1 to 8 are shown, except light 4, and then runs the
 * base setup. The shooting game loads a UI layer: its button calls OnShoot and its end callback is
 * StopShoot. It also spawns a separate shooter role and runs a coroutine that walks random targets
 * between two doors while that role exists. The mole game loads its own UI layer, which calls
 * StartSherkmouseAI on its timer and StopSherk when it ends.
 */
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class Bamen : FubenLayer
{
    public override void Init()
    {
        for (ushort i = 1; i < 9; i++)
        {
            // Copy the loop variable so each closure keeps its own index. Capturing i directly
            // would make every action see 9 and look up "light9".
            var temp = i;
            startActionList[i] = () =>
            {
                transform.Find("light" + temp).gameObject.SetActive(temp != 4);
            };
        }
        for (ushort i = 1; i < 9; i++)
        {
            var temp = i;
            normalActionList[i] = () =>
            {
                transform.Find("light" + temp).gameObject.SetActive(temp != 4);
            };
        }
        base.Init();
    }

    /// <summary>
    /// Shared by both games. It is set from ShootLayer.score or SherkLayer.score, whichever layer
    /// loaded last, and handed to every spawned arrow or target.
    /// </summary>
    private Text shootScore;       //准备射箭的分数 

    /// <summary>
    /// 射箭按钮
    /// </summary>
    private void OnShoot()
    {
        // One-second cooldown. lastShootTime starts at 0, so the first shot only works once game
        // time passes one second.
        if (Time.time - lastShootTime < 1)
        {
            GameBase.Msg("技能准备中", "Skill preparation in progress", true);
            return;
        }
        lastShootTime = Time.time;
        //开始射箭
        shootRole.GetComponent<Animator>().Play("Attack1");
        // The arrow is created 0.6 seconds later through an asynchronous load. StopShoot may have
        // destroyed shootRole in between, hence the null check.
        AnimationMethod.GetInstance.DoInTime(() =>
        {
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Skill", "Shoot", (obj) =>
            {
                if (shootRole == null)
                    return;
                GameObject arrow = GameObject.Instantiate(obj, shootRole.transform.position, Quaternion.Euler(0, 38, 0)) as GameObject;
                arrow.GetComponent<ShootObject>().scoreText = shootScore;
                // The arrow travels 40 units along its forward direction (fixed at 38 degrees yaw)
                // and is destroyed when the move completes.
                AnimationMethod.GetInstance.Move(arrow.transform, arrow.transform.position + arrow.transform.forward * 40, 45, () =>
                {
                    GameObject.Destroy(arrow);
                });
            });
        }, 0.6f);
    }

    private GameObject shootRole;

    private float lastShootTime;

    // AI----------------
    public void StartShoot()
    {
        // A non-null shootRole marks a round in progress, so a second call does nothing.
        if (shootRole != null)
            return;
        GameEnvironment.GetInstance.LoadScene("Shoot", false, false, (uiLayer) =>
        {
            var layer = uiLayer.GetComponent<ShootLayer>();
            layer.shootBtn.onClick.AddListener(OnShoot);
            shootScore = layer.score;
            layer.endAction = StopShoot;
        }, false);
        transform.Find("SimenDoor1").gameObject.SetActive(true);
        transform.Find("SimenDoor2").gameObject.SetActive(true);
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles/MyRole", Global.GetInstance.Fairyland.MyRole.ToString(), (obj) =>
        {
            // The shooter is placed at (144, 0, 144) facing 45 degrees. The player's body and
            // audio listener are turned off while it exists.
            shootRole = GameObject.Instantiate(obj, Vector3.right * 144 + Vector3.forward * 144, Quaternion.Euler(0, 45, 0)) as GameObject;
            
            RoleController.GetInstance.GetComponent<AudioListener>().enabled = false;
            RoleController.GetInstance.transform.Find("Body").gameObject.SetActive(false);
            RoleController.GetInstance.isGame = true;
            shootRole.transform.Find("MipCamera").gameObject.SetActive(false);
            if (!GamePrefs.GraphicsEnable)
            {
                var _camera = shootRole.transform.Find("Camera");
                if (_camera != null)
                    _camera.GetComponent<Camera>().enabled = false;
            }
        });
        Global.GetInstance.Fairyland.OhterTransform.gameObject.SetActive(false);
        Global.GetInstance.Fairyland.NpcListTransform.gameObject.SetActive(false);
        AudioManager.EnableAudioListener(false);
        // The coroutine starts at once, even though the shooter role is still loading.
        StartCoroutine(StartShootAI());
    }

    private IEnumerator StartShootAI()
    {
        yield return new WaitForSeconds(2);
        // Wait here until the asynchronous role load has finished.
        while (shootRole == null)
            yield return null;
        while (shootRole != null)
        {
            GameObject go = null;
            // Integer Random.Range excludes the max, so posId is 1 or 2 and nameId is 1 to 5,
            // which gives assets 1001 to 1005.
            int posId = UnityEngine.Random.Range(1, 3);
            int nameId = UnityEngine.Random.Range(1, 6);
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", (1000 + nameId).ToString(), (obj) =>
            {
                go = GameObject.Instantiate(obj, transform.Find(string.Format("SimenDoor{0}", posId)).position, Quaternion.identity) as GameObject;
                go.name = nameId.ToString();
            });
            // Wait until the target's asynchronous load has finished.
            while (go == null)
                yield return null;
            // 3 - posId selects the opposite door, so 1 maps to 2 and 2 maps to 1.
            Vector3 dest = transform.Find(string.Format("SimenDoor{0}", 3 - posId)).position;
            while (go.transform.position != dest)
            {
                if (shootRole == null)
                {
                    UnityEngine.Object.Destroy(go);
                    yield break;
                }
                // A target renamed to "0" is removed early, and the loop moves on to the next
                // spawn.
                if (go.name.Equals("0"))
                {
                    UnityEngine.Object.Destroy(go);
                    break;
                }
                // The step per frame grows with nameId. For example, 1 gives 0.18 units and 5
                // gives 0.30. MoveTowards lands exactly on dest, so the loop ends.
                go.transform.position = Vector3.MoveTowards(go.transform.position, dest, nameId * 0.03f + 0.15f);
                yield return null;
            }
            UnityEngine.Object.Destroy(go);
            yield return null;
        }
    }

    /// <summary>
    /// Reverses StartShoot. Setting shootRole to null ends the AI coroutine, which destroys its
    /// current target on the next frame.
    /// </summary>
    public void StopShoot()
    {
        transform.Find("SimenDoor1").gameObject.SetActive(false);
        transform.Find("SimenDoor2").gameObject.SetActive(false);
        RoleController.GetInstance.isGame = false;
        RoleController.GetInstance.transform.Find("Body").gameObject.SetActive(true);
        RoleController.GetInstance.GetComponent<AudioListener>().enabled = true;
        GameObject.Destroy(shootRole);
        shootRole = null;
        Global.GetInstance.Fairyland.OhterTransform.gameObject.SetActive(true);
        Global.GetInstance.Fairyland.NpcListTransform.gameObject.SetActive(true);
    }
    //  --------------

    public Transform[] SherkListPos;    //史瑞克area 
    /// <summary>
    /// 1-based index into SherkListPos; -1 means nothing has spawned yet.
    /// </summary>
    private int CurPos = -1;            //当前位置
    private SherkLayer sherkLayer;

    //史瑞克开始
    public void StartSherkmouse()
    {
        GameEnvironment.GetInstance.LoadScene("3DSherkMouse", false, false, (uiLayer) =>
        {
            sherkLayer = uiLayer.GetComponent<SherkLayer>();
            shootScore = sherkLayer.score;
            sherkLayer.endAction = StopSherk;
            sherkLayer.timeAction = StartSherkmouseAI;
            RoleController.GetInstance.AlwaysUpdate = true;
        }, false);
        transform.Find("3DShrekmouse").gameObject.SetActive(true);
        Global.GetInstance.Fairyland.OhterTransform.gameObject.SetActive(false);
        Global.GetInstance.Fairyland.NpcListTransform.gameObject.SetActive(false);
    }

    void StartSherkmouseAI()
    {
        // Picks a position from 1 to 9, rerolling until it differs from CurPos, so a target never
        // appears at the same spot twice in a row. SherkListPos needs at least nine entries.
        int pos = UnityEngine.Random.Range(1, 10);
        if (CurPos == -1)
        {
            CurPos = pos;
        }
        else if (CurPos == pos)
        {
            while (pos == CurPos)
            {
                pos = UnityEngine.Random.Range(1, 10);
                if (CurPos != pos)
                {
                    CurPos = pos;
                    break;
                }
            }
        }
        else
        {
            CurPos = pos;
        }
        int nameId = UnityEngine.Random.Range(1, 6);
        // nameId 1 to 5 maps to assets 1006 to 1010. CurPos is read when the callback runs.
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", (1005 + nameId).ToString(), (obj) =>
        {
            GameObject sherkMouse = GameObject.Instantiate(obj, SherkListPos[CurPos - 1].position, Quaternion.identity) as GameObject;
            sherkMouse.name = nameId.ToString();
            SherkObject sherkObject = sherkMouse.AddComponent<SherkObject>();
            // The layer tracks the newest target. Each target is worth 5 and reports to the shared
            // score text.
            sherkLayer.currentGameObject = sherkMouse;
            sherkObject.Score = 5;
            sherkObject.ShootText = shootScore;
            sherkObject.sherklayer = sherkLayer;
        });
    }

    //停止
    private void StopSherk()
    {
        // CurPos is not reset here, so the next round's first spawn still avoids the last
        // position.
        transform.Find("3DShrekmouse").gameObject.SetActive(false);
        RoleController.GetInstance.AlwaysUpdate = false;
        Global.GetInstance.Fairyland.OhterTransform.gameObject.SetActive(true);
        Global.GetInstance.Fairyland.NpcListTransform.gameObject.SetActive(true);
    }
}

/*
 * Controls a ghost-mask creature that guards a rectangle of the map. While it has no target, it
 * checks the local role and then each child of OtherPlayerList, and locks onto the first one that
 * is inside the rectangle and more than 2 units away. It then chases that target with a
 * NavMeshAgent while repeating a ghost sound. It drops the target and stops when the target leaves
 * the rectangle or comes within 2 units. setRegion must be called to set the rectangle; while all
 * bounds are zero, no position can pass the check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class GuiMenCreeper : FootSound
{
    private NavMeshAgent agent;
    private Animator animator;
    private GameObject player;
    private GameObject otherPlayers;
    private Transform target;
    private bool isMoving;
    private bool isPlayingAudio;

    //鬼面行动区域，矩形
    private ushort minX;
    private ushort maxX;
    private ushort minY;
    private ushort maxY;

    /// <summary>
    /// 是否有目标
    /// </summary>
    private bool hasTarget
    {
        get
        {
            return target != null;
        }
    }
    void Start()
    {
        isMyRole = false;
        HorseId = 7;

        animator = gameObject.GetComponent<Animator>();
        // The agent is added at runtime, so the prefab does not need one.
        agent = gameObject.AddComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("MyRole");
        otherPlayers = GameObject.Find("OtherPlayerList");
    }

    void Update()
    {
        //没目标
        if (!hasTarget)
        {
            //主角在范围内
            CheckDistance(player);

            //检查其他玩家
            for (int i = 0; i < otherPlayers.transform.childCount; i++)
            {
                // The local role is checked first, so it takes priority over other players.
                if (hasTarget)
                {
                    //赋值到target了
                    break;
                }

                CheckDistance(otherPlayers.transform.GetChild(i).gameObject);
            }

            //有了
            if (hasTarget)
            {
                FollowPlayer();
            }
        }
        else
        {
            //原来的目标跑了，得找新目标
            if (!CheckDistance(target.gameObject))
            {
                target = null;
                StopFollowPlayer();
            }
        }

        if (isMoving)
        {
            animator.Play("run0");
        }
        else
        {
            animator.Play("idle");
        }
    }

    private void OnEnable()
    {
        isMoving = false;
        target = null;
        isPlayingAudio = false;
    }

    /// <summary>
    /// 界定距离内的玩家
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    private bool CheckDistance(GameObject go)
    {
        if (go == null)
        {
            return false;
        }

        // A player this close is rejected and target is left untouched.
        if (Vector3.Distance(transform.position, go.transform.position) <= 2)
        {
            //靠近了
            return false;
        }

        Vector3 pos = go.transform.position;
        if ((pos.x > minX && pos.x < maxX) && (pos.z > minY && pos.z < maxY))
        {
            target = go.transform;
            return true;
        }
        else
        {
            //超出鬼面出没范围
            return false;
        }
    }

    public void FollowPlayer()
    {
        // The guard stops a second AutoFollow coroutine from starting while one is already
        // running.
        if (!isMoving)
        {
            isMoving = true;
            StartCoroutine(AutoFollow(target.transform));
        }
    }

    private void StopFollowPlayer()
    {
        if (isMoving)
        {
            isMoving = false;
            if (agent != null && agent.isOnNavMesh)
            {
                agent.isStopped = true;
            }
            // Ends AutoFollow along with any other coroutine on this component.
            StopAllCoroutines();
        }
    }

    private IEnumerator AutoFollow(Transform player)
    {
        while (player != null)
        {
            // OnAudioEnd clears this flag, so the ghost sound plays again each time the previous
            // play ends, for as long as the chase lasts.
            if (!isPlayingAudio)
            {
                isPlayingAudio = true;
                Debug.Log("asdasdasdasdas");
                AudioManager.PlayAudio("Sound/Home/ghost", false, transform, 0, OnAudioEnd, null, true);
            }
            //移动
            StartAutomove(player.position);
            yield return null;
        }
    }

    private void OnAudioEnd(bool stop)
    {
        isPlayingAudio = false;
    }

    public void StartAutomove(Vector3 dest)
    {
        GameEnvironment.GetInstance.AddFuncLoop(delegate ()
        {
            if (agent != null && agent.isOnNavMesh)
            {
                agent.SetDestination(dest);
                agent.isStopped = false;
                agent.speed = 2f;
                return true;
            }
            return false;
        }, 10);
    }
    public void setRegion(int npcId)
    {
        // NPC ids from 125 upward map to 60-unit cells in rows of five, each with a 46-unit square
        // centred at 60x - 30 and 60y - 30. For example, id 127 gives index 2, x 2 and y 1, which
        // yields x from 67 to 113 and z from 7 to 53. Id 130 gives index 5, so x becomes 5 and y
        // becomes 2.
        int index = npcId - 125;
        int x = index % 5;
        int y = index / 5 + 1;
        if (x == 0)
        {
            x = 5;
        }
        minX = (ushort)(60 * x - 30 - 23);
        maxX = (ushort)(60 * x - 30 + 23);
        minY = (ushort)(60 * y - 30 - 23);
        maxY = (ushort)(60 * y - 30 + 23);
    }
}

/*
 * Sets up a two-sided map once the scene has loaded. It picks the ice or fire side from the
 * player's position and then filters player contacts by that side. Start publishes the component
 * on the fairyland and launches InitNpc, and OnDestroy clears that reference. InitNpc disables one
 * tower's obstacle and turns on NavMeshObstacle for three listed NPCs. It also registers that
 * tower's child trigger under id 1 and removes four other NPCs through HideNpc. OnCollision then
 * reports contacts only with the opposite side's tag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class DuoQi : MonoBehaviour
{
    [SerializeField]
    private NavMeshObstacle iceTower4;
    [SerializeField]
    private NavMeshObstacle fireTower4;

	private bool isIce; // 是否是冰面 冰面只有火车能通过，火面冰车可以通过
	private bool isOver; // 副本是否结束 结束则玩家不消失

	void Start ()
    {
        Global.GetInstance.Fairyland.duoqiLayer = this;
        StartCoroutine(InitNpc());
	}

    IEnumerator InitNpc ()
    {
        var ins = Global.GetInstance.Fairyland;
        Transform targetTransform = null;
        // Polls once per frame until loading has ended and NPC 10010 is in npcList with a non-null
        // transform, so the lookups below run against a filled list.
        while(!GameEnvironment.GetInstance.isLoadend || !ins.npcList.TryGetValue(10010, out targetTransform) || targetTransform == null)
        {
            yield return null;
        }

        // 判断是冰池还是火池
        var roleControl = RoleController.GetInstance;
        var roleTrans = roleControl.transform;
        var prePos = roleTrans.position;
        print(prePos);
        // The check is an inclusive rectangle: x from 190 to 210 and z from 40 to 80. For example,
        // (200, 0, 60) gives the ice side, while (185, 0, 60) or (200, 0, 85) gives the fire side.
        if (prePos.x >= 190 && prePos.x <= 210 && prePos.z >= 40 && prePos.z <= 80)
        {
            isIce = true;
            // 冰池

            // 关闭冰柱阻挡
            iceTower4.enabled = false;
            // 开启对立阵营的炉子的NavMeshObstacle
            if (ins.npcList.TryGetValue(10006, out targetTransform))
            {
                targetTransform.GetComponent<NavMeshObstacle>().enabled = true;
            }
            if (ins.npcList.TryGetValue(10007, out targetTransform))
            {
                targetTransform.GetComponent<NavMeshObstacle>().enabled = true;
            }
            if (ins.npcList.TryGetValue(10008, out targetTransform))
            {
                targetTransform.GetComponent<NavMeshObstacle>().enabled = true;
            }

            // 进入下一关口
            var trigger = iceTower4.GetComponentInChildren<NpcTrigger>();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                trigger.npcName = "Entrance to Resource Collection Area (Ice)";
            // The English name replaces the trigger's name only when UseEnglish is set; otherwise
            // the trigger keeps its existing name.
            ins.AddNpc(1, trigger, true, true, true);

            // HideNpc skips any id that is not in npcList, so this call has no effect for an NPC
            // that is not registered.
            HideNpc(10002);
            HideNpc(10003);
            HideNpc(10004);
            HideNpc(10005);
        }
        else
        {
            isIce = false;
            // 火池
            fireTower4.enabled = false;
            // 开启对立阵营的炉子的NavMeshObstacle
            if (ins.npcList.TryGetValue(10003, out targetTransform))
            {
                targetTransform.GetComponent<NavMeshObstacle>().enabled = true;
            }
            if (ins.npcList.TryGetValue(10004, out targetTransform))
            {
                targetTransform.GetComponent<NavMeshObstacle>().enabled = true;
            }
            if (ins.npcList.TryGetValue(10005, out targetTransform))
            {
                targetTransform.GetComponent<NavMeshObstacle>().enabled = true;
            }

            // 进入下一关口
            var trigger = fireTower4.GetComponentInChildren<NpcTrigger>();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                trigger.npcName = "Entrance to Resource Collection Area (Fire)";
            ins.AddNpc(1, trigger, true, true, true);

            HideNpc(10001);
            HideNpc(10006);
            HideNpc(10007);
            HideNpc(10008);
        }
    }

    /// <summary>
    /// Looks up the id in npcList and passes that NPC's NpcTrigger to RemoveNpcNav. An id that is
    /// not found, or a transform with no NpcTrigger, is skipped without error.
    /// </summary>
    public void HideNpc(ushort npcId)
    {
        var fairyland = Global.GetInstance.Fairyland;
        Transform targetTransform = null;

        if (fairyland.npcList.TryGetValue(npcId, out targetTransform))
        {
            var npc = targetTransform.GetComponent<NpcTrigger>();
            if (npc != null)
            {
                MyWorldLayer.GetInstance.RemoveNpcNav(npc);
            }
        }
    }

    private void OnDestroy()
    {
        Global.GetInstance.Fairyland.duoqiLayer = null;
    }

	// 触碰NPC
	public void OnCollision (int roleId, string tag)
	{
		if (isOver)
			return;

		// string.Equals is an ordinal, case-sensitive match. The ice side reports only "fire"
		// contacts and the fire side only "ice" contacts, so a tag such as "Fire" is ignored.
		if (isIce)
		{
			// 冰
			if (tag.Equals("fire"))
				MapEnc.CollisionPlayer(roleId);
		}
		else
		{
			// 火
			if (tag.Equals("ice"))
				MapEnc.CollisionPlayer(roleId);
		}
	}
}

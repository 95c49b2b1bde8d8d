/*
 * Handles title responses. A successful set notifies the Title layer, and title info is unpacked
 * into two parallel lists of ids and deadlines for the Role layer, with the stored current title
 * placed first.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleDec
{
    /// <summary>
    /// 设置称号
    /// </summary>
    public static void OnGetSetTitle(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取设置称号失败");
            return;
        }

        TitleLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TitleLayer>("Title");
        if (layer != null)
        {
            layer.SetTitleSuccess();
        }
    }

    /// <summary>
    /// 获取称号信息
    /// </summary>
    public static void OnGetTitleInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取称号信息失败");
            return;
        }

        var titleIds = new List<short>();
        var deadLine = new List<long>();
        var argTitleList = (ActionResult[])actionResult["TitleList"];
        for (int i = 0; i < argTitleList.Length; i++)
        {
            // TitleId is unboxed as byte and then widened to short.
            short titleid = (byte)argTitleList[i]["TitleId"];
            long deadlinetime = (long)argTitleList[i]["DeadlineTime"];
            // The comparison uses the TitleId stored before this response; it is overwritten
            // below. Inserting at index 0 in both lists keeps ids and deadlines aligned; if
            // several ids match, the last one ends up first.
            if (titleid == Global.GetInstance.Fairyland.TitleId) //解决返回的称号列表排序问题，直接把当前激活的称号放在数据列表开头
            {
                titleIds.Insert(0, titleid);
                deadLine.Insert(0, deadlinetime);
            }
            else
            {
                titleIds.Add(titleid);
                deadLine.Add(deadlinetime);
            }
        }
        // CurrentTitleId becomes the stored title only after the list is ordered, so it decides
        // the front position on the next refresh.
        Global.GetInstance.Fairyland.TitleId = (short)actionResult["CurrentTitleId"];

        RoleLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
        if (layer != null)
        {
            layer.UpdateTitle(titleIds, deadLine);
        }
    }
}

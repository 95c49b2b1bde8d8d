/*
 * Handles server replies for the Biwu screens and the world-boss ranking, turning each reply into
 * shared state or a screen update. Every handler logs and returns on a null reply. Otherwise it
 * reads named fields from the ActionResult and may store rank lists, ranks or contributions on the
 * shared Global.GetInstance.Fairyland object. It then asks the matching layer to redraw only when
 * that layer is loaded. The rank handlers store their data before calling the layer's Update
 * method, because the layer is asked to redraw from those stored lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BiwuDec
{
    /// <summary>
    /// Values are passed straight to the Biwu layer and are not stored anywhere, so they are lost
    /// when that layer is not open.
    /// </summary>
    public static void OnGetBiwu(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取比武信息失败");
            return;
        }

        long score = (long)actionResult["Score"];
        byte number = (byte)actionResult["Number"];
        long time = (long)actionResult["Time"];
        ushort joinNum = (ushort)actionResult["JoinNum"];

        BiwuLayer biwuLayer = GameEnvironment.GetInstance.GetSceneLayerController<BiwuLayer>("Biwu");
        if(biwuLayer != null)
            biwuLayer.UpdatePanel(number, score, time, joinNum);
    }

    /// <summary>
    /// Only tells the Biwu layer that matching started; the layer then shows the matching prompt
    /// that OnGetCancelMatch later compares against.
    /// </summary>
    public static void OnGetMatch(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取比武匹配对手失败");
            return;
        }

        byte number = (byte)actionResult["Number"];

        BiwuLayer biwuLayer = GameEnvironment.GetInstance.GetSceneLayerController<BiwuLayer>("Biwu");
        if (biwuLayer != null)
            biwuLayer.StartMatchSuccess();
    }

    /// <summary>
    /// Rebuilds the current-season list in place: the list object held by home is cleared and
    /// refilled, not replaced. Any code holding that reference sees the new entries. home.newRank
    /// is set before BiwuLayer.UpdateNewRank is called.
    /// </summary>
    public static void OnGetNewRank(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取赛季排名信息失败");
            return;
        }

        GlobalHome home = Global.GetInstance.Fairyland;

        List<BiwuInfo> list = home.newRankList;
        list.Clear();
        ActionResult[] actionRankList = (ActionResult[])actionResult["RankList"];
        for (int i = 0; i < actionRankList.Length; ++i)
        {
            BiwuInfo info = new BiwuInfo();
            info.id = (int)(uint)actionRankList[i]["UserId"];
            info.name = (string)actionRankList[i]["RoleName"];
            // Score packs two values: the low 52 bits hold the score and the bits above them hold
            // the rank. For Score = (3L << 52) | 1500 this gives score 1500 and rank 3. The ushort
            // cast keeps only the low 16 bits of the masked value.
            info.score = (ushort)((long)actionRankList[i]["Score"] & 0xFFFFFFFFFFFFF);
            info.rank = (byte)((long)actionRankList[i]["Score"] >> 52);
            // LevelSchool packs the level into its low 12 bits and the sect into its top 4 bits;
            // for example, 0x3050 gives level 0x050 = 80 and sect 3.
            info.level = (short)((ushort)actionRankList[i]["LevelSchool"] & 0xFFF);
            info.sect = (byte)((ushort)actionRankList[i]["LevelSchool"] >> 12);
            list.Add(info);
        }
        home.newRank = (short)actionResult["Rank"];

        BiwuLayer biwuLayer = GameEnvironment.GetInstance.GetSceneLayerController<BiwuLayer>("Biwu");
        if (biwuLayer != null)
            biwuLayer.UpdateNewRank();
    }

    /// <summary>
    /// Uses the same decoding as OnGetNewRank, but fills home.oldRankList and home.oldRank and
    /// calls UpdateOldRank.
    /// </summary>
    public static void OnGetOldRank(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取赛季排名信息失败");
            return;
        }

        GlobalHome home = Global.GetInstance.Fairyland;

        List<BiwuInfo> list = home.oldRankList;
        list.Clear();
        ActionResult[] actionRankList = (ActionResult[])actionResult["RankList"];
        for (int i = 0; i < actionRankList.Length; ++i)
        {
            BiwuInfo info = new BiwuInfo();
            info.id = (int)(uint)actionRankList[i]["UserId"];
            info.name = (string)actionRankList[i]["RoleName"];
            info.score = (ushort)((long)actionRankList[i]["Score"] & 0xFFFFFFFFFFFFF);
            info.rank = (byte)((long)actionRankList[i]["Score"] >> 52);
            info.level = (short)((ushort)actionRankList[i]["LevelSchool"] & 0xFFF);
            info.sect = (byte)((ushort)actionRankList[i]["LevelSchool"] >> 12);
            list.Add(info);
        }
        home.oldRank = (short)actionResult["Rank"];

        BiwuLayer biwuLayer = GameEnvironment.GetInstance.GetSceneLayerController<BiwuLayer>("Biwu");
        if (biwuLayer != null)
            biwuLayer.UpdateOldRank();
    }

    public static void OnGetCancelMatch(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取取消比武匹配失败");
            return;
        }

        MakeSelectLayer makeSelect = GameEnvironment.GetInstance.GetSceneLayerController<MakeSelectLayer>("MakeSelect");
        // The layer is closed only when its text matches the matchmaking prompt (as
        // BiwuLayer.StartMatchSuccess shows it in either language). A different MakeSelect dialog,
        // or a changed wording of that string, leaves the layer open.
        string matchText = makeSelect != null ? makeSelect.transform.Find("Bg/ContentBg/Text").GetComponent<Text>().text : null;
        if (matchText == "正在匹配中，正在为你匹配战斗对手，点击取消匹配可退出匹配队列！" || matchText == "Matching... Looking for an opponent. Click Cancel Match to exit the queue!")
        {
            // The flag is cleared and the dialog destroyed only inside the text match; otherwise
            // the reply has no effect.
            Global.GetInstance.Fairyland.isLookBattle = false;
            Object.Destroy(makeSelect.gameObject);
            GameBase.Msg("取消匹配成功", "Match cancelled");
        }
    }
    /// <summary>
    /// Builds the world-boss contribution ranking from a fresh list, then sorts it, numbers it and
    /// finds the player's own place in it.
    /// </summary>
    public static void OnGetWorldBossRankRank(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取赛季排名信息失败");
            return;
        }

        GlobalHome home = Global.GetInstance.Fairyland;

        List<WorldBossInfo> list = new List<WorldBossInfo>();
        ActionResult[] actionRankList = (ActionResult[])actionResult["RankList"];
        for (int i = 0; i < actionRankList.Length; ++i)
        {
            WorldBossInfo info = new WorldBossInfo();
            info.name = (string)actionRankList[i]["RoleName"];
            info.contri = (double)actionRankList[i]["Contri"];
            list.Add(info);
        }
        home.worldBossOwnContri = (double)actionResult["OwnContri"];

        home.worldBossRankRankList.Clear();
        // worldBossRank keeps 51 unless the loop below finds an entry carrying the '$' marker.
        home.worldBossRank = 51;
        // Entries are ranked by descending contribution. Equal contributions keep server order,
        // because OrderByDescending is a stable sort.
        home.worldBossRankRankList.AddRange(list.OrderByDescending(a => a.contri).ToList());
        for (int i = 0; i < home.worldBossRankRankList.Count; i++)
        {
            WorldBossInfo info = home.worldBossRankRankList[i];
            info.rank = (byte)(i + 1);
            // A leading '$' marks the player's own entry. It is stripped for display, and the
            // first marked entry's 1-based rank is stored. With contributions 900, 700 ($) and
            // 500, the player's rank becomes 2.
            if (info.name.StartsWith("$"))
            {
                info.name = info.name.Remove(0, 1);
                if (home.worldBossRank == 51)
                    home.worldBossRank = info.rank;
            }

        }

        WorldBossRankLayer worldBossRankLayer = GameEnvironment.GetInstance.GetSceneLayerController<WorldBossRankLayer>("WorldBossRank");
        if (worldBossRankLayer != null)
            worldBossRankLayer.UpdateRank();
    }
}

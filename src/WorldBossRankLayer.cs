/*
 * Shows the world boss contribution ranking from the shared Fairyland state. Init binds row setup
 * to worldBossRankRankList, fills the list and the player's own rank and contribution from cached
 * values, then requests fresh ranking data. UpdateRank rebuilds the list and info texts from that
 * same state, so it can be run again whenever the data changes. AddComponentTts registers speech
 * elements for the rows and the two info texts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WorldBossRankLayer : GameBase
{
    public override void Init ()
    {
        // Rows are read by index from the shared list each time an item is set up, so the list
        // must hold at least as many entries as the count given to Init.
        transform.Find ("Bg/Rank/ScrollView/Viewport").GetComponent<UIWarpContent> ().onInitializeItem = (GameObject go, int dataIndex) => {
            onInitRanktem (go, Global.GetInstance.Fairyland.worldBossRankRankList[dataIndex]);
        };
        transform.Find ("Bg/CloseBtn").GetComponent<Button> ().onClick.AddListener (
            () => {
                Destroy(this.gameObject);
            });
        // UpdateRank runs before the request is sent, so the first display uses whatever ranking
        // is already cached.
        UpdateRank ();
        BiwuEnc.GetWorldBossRankRank();
    }

    //刷新排行
    public void UpdateRank ()
    {
        var FF = Global.GetInstance.Fairyland;
        //排行榜相关
        transform.Find ("Bg/Rank/ScrollView/Viewport").GetComponent<UIWarpContent> ().ClearAll();
        transform.Find ("Bg/Rank/ScrollView/Viewport").GetComponent<UIWarpContent> ().Init(FF.worldBossRankRankList.Count, 0);

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find ("Bg/InfoBg/Contri").GetComponent<Text> ().text = string.Format ("My Contribution: {0}", FF.worldBossOwnContri);
            // A rank value of exactly 51 is shown as Unranked; any other value prints as is, so 7
            // gives "Current Rank: 7".
            transform.Find ("Bg/InfoBg/Rank").GetComponent<Text> ().text = string.Format ("Current Rank: {0}", FF.worldBossRank ==51?"Unranked": FF.worldBossRank.ToString ());
        }
        else
        {
            transform.Find ("Bg/InfoBg/Contri").GetComponent<Text> ().text = string.Format ("我的贡献：{0}", FF.worldBossOwnContri);
            transform.Find ("Bg/InfoBg/Rank").GetComponent<Text> ().text = string.Format ("当前排名：{0}", FF.worldBossRank == 51?"未上榜": FF.worldBossRank.ToString ());
        }
    }

    /// 排行榜
    public void onInitRanktem (GameObject go, WorldBossInfo item)
    {
        go.transform.Find ("Rank").GetComponent<Text> ().text = item.rank.ToString ();
        go.transform.Find ("Name").GetComponent<Text> ().text = item.name;
        go.transform.Find ("Score").GetComponent<Text> ().text = item.contri.ToString();
    }

    public override void AddComponentTts()
    {
        CreateMainDynamicElement("贡献排行榜", "Contribution Ranking",
            (param) =>
            {
                // The row is read before the type check, so every callback type indexes the list
                // with param.Index.
                var item = Global.GetInstance.Fairyland.worldBossRankRankList[param.Index];
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    var textCn = $"排名第{item.rank}、队伍成员{item.name}、贡献{item.contri}";
                    var textEn = $"Rank {item.rank}, Member {item.name}, Contribution {item.contri}";
                    // For rank 3, name A and contribution 120, the English line is "Rank 3, Member
                    // A, Contribution 120"; both language versions are passed to the call.
                    PlatformAdaptManage.GetInstance.PlayTextSound(textCn, textEn);
                }
            }, Global.GetInstance.Fairyland.worldBossRankRankList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/Rank/ScrollView/Viewport").GetComponent<UIWarpContent>());

        Text rankTemp = transform.Find("Bg/InfoBg/Rank").GetComponent<Text>();
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The label is read when speech is requested, so the text last set by UpdateRank
                // is what gets spoken.
                cb.SoundString = rankTemp.text;
            }
        }, ScreenArea.Screen_PartI, null, rankTemp.transform);

        Text contriTemp = transform.Find("Bg/InfoBg/Contri").GetComponent<Text>();
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = contriTemp.text;
            }
        }, ScreenArea.Screen_PartI, null, contriTemp.transform);

        //回调打开元素可发声
        AnimationMethod.GetInstance.DoInTime(() =>
        {
            // The jump runs 0.2 seconds after the elements above are registered, not immediately.
            JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
        }, 0.2f);
    }
}

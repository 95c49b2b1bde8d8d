/*
 * Lists battle records shared to the server, each entry holding a user ID, user name and time.
 * SetData turns the server ActionResult rows into entries. Init sizes the title list from the
 * entries present at that moment. Tapping a row, or activating it by gesture, passes that entry's
 * user ID and time to ChatEnc.ViewBattleShare.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleShareRemLayer : GameBase
{
    [SerializeField] private Button closeBtn;

    private List<BattleRem> battleRems = new List<BattleRem>();
    private UIWarpContent titleListUIWarpContent;

    public override void Init()
    {
        closeBtn.onClick.AddListener(() => Destroy(gameObject));
        titleListUIWarpContent = transform.Find("Bg/Title/Viewport").GetComponent<UIWarpContent>();
        titleListUIWarpContent.onInitializeItem = OnInitTitleListItem;
        titleListUIWarpContent.Init(battleRems.Count);
    }

    /// <summary>
    /// Appends one entry for each result; the time is read as a long and converted with
    /// DateTime.FromBinary.
    /// </summary>
    public void SetData(ActionResult[] data)
    {
        foreach (var itemResult in data)
        {
            var battleRem = new BattleRem()
            {
                userID = itemResult.Get<uint>("userID"),
                userName = itemResult.Get<string>("userName"),
                time = DateTime.FromBinary(itemResult.Get<long>("time"))
            };
            battleRems.Add(battleRem);
        }
    }

    private void OnInitTitleListItem(GameObject go, int dataIndex)
    {
        var battleRem = battleRems[dataIndex];
        // The label is the user name, a dash and the month, day and time; the same string is
        // spoken in AddComponentTts.
        go.transform.Find("Text").GetComponent<Text>().text = battleRem.userName + "-" + battleRem.time.ToString("MM/dd HH:mm:ss");
        go.GetComponent<Toggle>().group = go.transform.parent.GetComponent<ToggleGroup>();
        EXUI exUI = go.GetComponent<EXUI>();
        // Rows are recycled, so old listeners are removed before the new entry's handler is added.
        exUI.onClick.RemoveAllListeners();
        exUI.onClick.AddListener(() =>
        {
            ChatEnc.ViewBattleShare(battleRem.userID, battleRem.time);
        });
    }

    public override void AddComponentTts()
    {
        int titleListMenuId = CreateMainDynamicElement("", "", param =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                var battleRem = battleRems[param.Index];
                PlatformAdaptManage.GetInstance.PlayTextSound(battleRem.userName + "-" + battleRem.time.ToString("MM/dd HH:mm:ss"));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                var go = titleListUIWarpContent.transform.Find($"Content/ScrollItem{param.Index}");
                go.GetComponent<Toggle>().isOn = true;
                go.GetComponent<EXUI>().onClick.Invoke();
            }
        }, battleRems, UIObject: titleListUIWarpContent);
        JumpToLayer(titleListMenuId, -1);
    }

    /// <summary>
    /// Back gesture always closes this layer and never calls the base handler.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false);
        Destroy(gameObject);
    }

    /// <summary>
    /// One shared record as parsed in SetData; userID and time together identify it when it is
    /// viewed.
    /// </summary>
    private class BattleRem
    {
        public uint userID;
        public string userName;
        public DateTime time;
    }
}

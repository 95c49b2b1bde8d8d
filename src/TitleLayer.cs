/*
 * Shows the player's titles in a recycled scrolling list, describes the selected one, and sends
 * equip or unequip requests for it. UpdatePanel copies the id and expiry lists and rebuilds the
 * list; each row's toggle stores its index in nowIndex and calls ShowDec. The equip button sends
 * the selected id through TitleEnc, and SetTitleSuccess then flips the locally equipped title.
 * AddComponentTts builds a spoken gesture menu over the same controls: the list, a handbook entry,
 * and a detail group holding the description and the equip button.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// 称号界面
public class TitleLayer : GameBase
{

    /// <summary>
    /// Parallel lists: entry i of titleTimeList is the expiry of titleIdList[i], so both must have
    /// the same length.
    /// </summary>
    List<short> titleIdList = new List<short>();
    List<long> titleTimeList = new List<long>();

    /// <summary>
    /// Index of the selected row in both lists. ShowDec, the equip button and SetTitleSuccess all
    /// read it.
    /// </summary>
    int nowIndex = 0;

    //表示夫妻关系的特有称号
    internal const short const_CurrentTitleId_Marry_Title = 255;
    //表示师徒关系的特有称号
    internal const short const_CurrentTitleId_Teacher_Title = 254;
    //表示结义队伍的特有称号
    internal const short const_CurrentTitleId_Jieyi_Title = 253;

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });

        transform.Find("Bg/StateBtn").GetComponent<Button>().onClick.AddListener(OnSetTitleButtonClick);

        transform.Find("Bg/BookBtn").GetComponent<Button>().onClick.AddListener(OnBookButtonClick);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void UpdatePanel(List<short> idList, List<long> timteList)
    {
        // The lists are cleared and then refilled with AddRange, so this panel holds its own
        // copies of the caller's lists.
        titleIdList.Clear();
        titleTimeList.Clear();

        titleIdList.AddRange(idList);
        titleTimeList.AddRange(timteList);

        // The list is cleared and the row callback set before Init, so every row that Init creates
        // is filled by onInitTitlektem.
        transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitTitlektem;
        transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(titleIdList.Count);
    }

    /// <summary>
    /// Called for each row the scroll view shows, and again when a row object is reused for another
    /// index.
    /// </summary>
    public void onInitTitlektem(GameObject go, int dataIndex)
    {
        short id = titleIdList[dataIndex];
        Toggle tog = go.GetComponent<Toggle>();
        // Putting every row in the viewport's ToggleGroup means checking one row unchecks the
        // others.
        tog.group = transform.Find("Bg/ScrollView/Viewport").GetComponent<ToggleGroup>();

        go.transform.Find("Name").GetComponent<Text>().text = Global.GetInstance.Fairyland.GetTitleName(id);
        // The Tag marker shows only on the row whose id equals the currently equipped title.
        go.transform.Find("Tag").gameObject.SetActive(Global.GetInstance.Fairyland.TitleId == id);

        // Listeners of earlier bindings are removed first, so a reused row object sets nowIndex
        // only for its current index.
        tog.onValueChanged.RemoveAllListeners();
        // This runs on every change to the toggle, whether it turns on or off, and each time it
        // reselects this row's index.
        tog.onValueChanged.AddListener((bool b)=>
        {
            nowIndex = dataIndex;
            ShowDec();
        });

        // Checking the first row fires the listener above, so the panel opens with row 0 selected
        // and described.
        if (dataIndex == 0 )
        {
            tog.isOn = true;
        }
    }

    /// <summary>
    /// 显示称号描述
    /// </summary>
    public void ShowDec()
    {
        StringBuilder builder = new StringBuilder();
        var useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;

        // A stored value of 0 means the title has no time limit, so no validity line is written.
        if (titleTimeList[nowIndex] != 0) //表示有时间限制
        {
            // The value is a DateTime in its FromBinary form. Any year after 3000 is shown as
            // permanent rather than as a date.
            DateTime tempTime = DateTime.FromBinary(titleTimeList[nowIndex]);
            if (useEnglish)
            {
                builder.AppendFormat("Valid time: {0}\n", tempTime.Year > 3000 ? "Permanent" : tempTime.ToString("yyyy/M/d H:00"));
            }
            else
            {
                builder.AppendFormat("有效时间：{0}\n", tempTime.Year > 3000 ? "永久" : tempTime.ToString("yyyy年M月d日H点"));
            }
        }

        short titleId = titleIdList[nowIndex];
        if (titleId == const_CurrentTitleId_Marry_Title)
        {
            builder.Append(useEnglish ? "Unique title for marital relationship" : "表示夫妻关系的特有称号");
        }
        else if (titleId == const_CurrentTitleId_Teacher_Title || (titleId >= (short)STLib.TitleEnum.Shifu && titleId < (short)STLib.TitleEnum.Shifu + 10))
        {
            builder.Append(useEnglish ? "Unique title for mentor-apprentice relationship" : "表示师徒关系的特有称号");
        }
        else if (titleId == const_CurrentTitleId_Jieyi_Title)
        {
            builder.Append(useEnglish ? "Unique title for sworn brotherhood team" : "表示结义队伍的特有称号");
        }
        else
        {
            // All other ids take their description from TitleData.
            builder.Append(TitleData.GetInstance.GetTtileDec(titleId));
        }
       
        transform.Find("Bg/Dec/Text").GetComponent<Text>().text = builder.ToString();

        Text text = transform.Find("Bg/StateBtn/Text").GetComponent<Text>();
        // If the selected title is the one equipped, the button reads Unequip. Otherwise it is
        // reset to Equip, and it is left alone when it already shows Equip in either language.
        if (Global.GetInstance.Fairyland.TitleId == titleIdList[nowIndex])
        {
            text.text = useEnglish ? "Unequip" : "取消装备";
        }
        else
        {
            if (text.text != "装备" && text.text != "Equip")
            {
                text.text = useEnglish ? "Equip" : "装备";
            }
        }
    }

    /// <summary>
    /// 称号装备
    /// </summary>
    void OnSetTitleButtonClick()
    {
        // With an empty list there is no valid nowIndex to read.
        if (titleIdList.Count <= 0)
        {
            return;
        }
        // Only the request is sent from here. The equipped id is changed in SetTitleSuccess.
        TitleEnc.GetSetTitle(titleIdList[nowIndex]);
    }

    void OnBookButtonClick() 
    {
        GameEnvironment.GetInstance.LoadScene("TitleBook");
    }

    /// <summary>
    /// 称号装备成功的消息
    /// </summary>
    public void SetTitleSuccess()
    {
        // Meant to run after a successful equip request for the selected row: if that title was
        // equipped it is removed (set to 0), otherwise it becomes the equipped one.
        string titleName = Global.GetInstance.Fairyland.GetTitleName(titleIdList[nowIndex]);
        if (Global.GetInstance.Fairyland.TitleId == titleIdList[nowIndex])
        {
            Msg("已取消装备称号" + titleName, "Title " + titleName + " unequipped");
            Global.GetInstance.Fairyland.TitleId = 0;
        }
        else
        {
            Msg("已装备称号" + titleName, "Title " + titleName + " equipped");
            Global.GetInstance.Fairyland.TitleId = titleIdList[nowIndex];
        }

        //拿掉上次的称号
        RoleLayer roleLayerController = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
        // The panel closes only after a Role layer is found and its title display refreshed; if
        // none is found, the panel stays open.
        if (roleLayerController != null)
        {
            roleLayerController.UpdateTitle();
            Destroy(gameObject);
        }
    }

    public override void AddComponentTts()
    {
        // The list lambda captures this variable, not its current value, so it sees the id
        // assigned further down once the detail menu has been created.
        int part1DetailMenuId = 0;

        {

            CreateMainDynamicElement("称号", "Title", (param) =>
            {
                // param.Index is used as an index into titleIdList, the list handed to this
                // element as its data.
                var id = titleIdList[param.Index];

                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    var text = Global.GetInstance.Fairyland.GetTitleName(id);
                    var textEnglish = text;
                    if (Global.GetInstance.Fairyland.TitleId == id)
                    {
                        text += "已装备"; textEnglish += " Equipped";
                    }
                    PlatformAdaptManage.GetInstance.PlayTextSound(text, textEnglish);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    // Finds the row object named ScrollItem plus the index and checks it, which
                    // runs ShowDec for that title before focus moves to the detail menu.
                    transform.Find(string.Format("Bg/ScrollView/Viewport/Content/ScrollItem{0}", param.Index)).GetComponent<Toggle>().isOn = true;

                    JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
                }
            }, titleIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null,
            UIObject: transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>());

        }




        CreateMainMenuElement("称号图鉴", "Title Handbook", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null,
             transform.Find("Bg/BookBtn").GetComponent<Button>());

        // The detail group is marked GEC_LR_SKIP and has no spoken name. It can be reached through
        // the jump from a list row.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ctrl: GesturesElementControl.GEC_LR_SKIP);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => 
        {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The description is read from the label at speaking time, so it matches whatever
                // ShowDec last wrote.
                cb.SoundString = transform.Find("Bg/Dec/Text").GetComponent<Text>().text;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Dec/Text") );
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                var soundText = string.Empty;
                var enText = string.Empty;
                // The spoken wording follows the same equipped test that ShowDec uses for the
                // button label.
                if (Global.GetInstance.Fairyland.TitleId == titleIdList[nowIndex])
                {
                    soundText = "取消装备按钮，点击取消装备该称号";
                    enText = "Unequip button, click to unequip this title";
                }
                else
                {
                    soundText = "装备按钮，点击装备该称号";
                    enText = "Equip button, click to equip this title";
                }

                if(PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = enText;

                }
                else
                {
                    cb.SoundString = soundText;

                }
            }
            else if(cb.UpdateType== ActionCallBackUpdate.Update_cb_function)
            {
                // Activating this item clicks the real equip button, so it follows the same path
                // as a tap.
                transform.Find("Bg/StateBtn").GetComponent<Button>().onClick.Invoke();
            }

        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/StateBtn") );
        
        




        // Focus starts on the first main element, which is the title list.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
}

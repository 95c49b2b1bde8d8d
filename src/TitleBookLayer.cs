/*
 * Shows a title guide as two linked scrolling lists and a description pane. Selecting a category
 * refills the title list with that category's ids. Selecting a title writes its description and
 * how-to-obtain text into the pane. The spoken menu mirrors the same three levels: categories,
 * then titles, then detail. Moving down in the menu steps back one level, and at the category
 * level it closes the panel. Both the visual lists and the spoken menu read the shared typeList
 * and titleIdList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 攻略书
/// </summary>
public class TitleBookLayer : GameBase {

    public override void Init() {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() => {
            Destroy(gameObject);
        });

        // Each tuple holds (Chinese name, English name, title ids). Ids are displayed in list
        // order, not sorted, so the recharge category shows 211 before 206.
        typeList.Add(("限时称号", "Limited Time Title", new List<short> { 1, 2, 3, 4, 222, 223, 224, 225 }));
        typeList.Add(("修炼称号", "Cultivation Title", new List<short> { 131, 132, 133, 134, 135, 136, }));
        typeList.Add(("宝图称号", "Treasure Map Title", new List<short> { 137, 138, 139, 140, 141, 142 }));
        typeList.Add(("碧水寒潭", "Jade Water Cold Pool", new List<short> { 143, 144, 145, 146, 147, 148 }));
        typeList.Add(("科举答题", "Imperial Examination", new List<short> { 149, 150, 151, 152, 153, 154 }));
        typeList.Add(("正气决", "Righteous Duel", new List<short> { 155, 156, 157, 158, 159, 160 }));
        typeList.Add(("鬼境探险", "Ghost Realm Adventure", new List<short> { 161, 162, 163, 164, 165, 166, 167, 168 }));
        typeList.Add(("出师称号", "Apprenticeship Title", new List<short> { 170, 171, 172, 173, 174 }));
        typeList.Add(("演武称号", "Martial Arts Title", new List<short> { 181, 182, 183 }));
        typeList.Add(("充值称号", "Recharge Title", new List<short> { 211, 206, 207, 208, 209, 210 }));

        // Both item callbacks are set up front. Only the category list is initialised here; the
        // title list is first initialised in OnTypeClick.
        transform.Find("Bg/TypeList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitTypeItem;
        transform.Find("Bg/TitleList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitTitleItem;
        transform.Find("Bg/TypeList/Viewport").GetComponent<UIWarpContent>().Init(typeList.Count);
    }

    /// <summary>
    /// Fills one category row with the name in the current language and puts it in the category
    /// ToggleGroup.
    /// </summary>
    public void onInitTypeItem(GameObject go, int dataIndex) {
        var st = typeList[dataIndex];
        Toggle toggle = go.GetComponent<Toggle>();
        toggle.group = transform.Find("Bg/TypeList/Viewport").GetComponent<ToggleGroup>();
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            go.transform.Find("Name").GetComponent<Text>().text = st.Item2;
        } else {
            go.transform.Find("Name").GetComponent<Text>().text = st.Item1;
        }
        // The bool argument is ignored, so a toggle turning off also stores its index and rebuilds
        // the title list.
        toggle.onValueChanged.AddListener((a) => {
            nowTypeIndex = dataIndex;
            OnTypeClick();
        });
        // The listener is added before isOn is set. Turning the first row on therefore runs
        // OnTypeClick and loads the first category's titles.
        if (dataIndex == 0) {
            toggle.isOn = true;
        }
    }

    /// <summary>
    /// Index into typeList of the category whose titles are shown.
    /// </summary>
    private int nowTypeIndex = 0;

    private void OnTypeClick() {
        // The list is cleared and refilled in place rather than replaced. The spoken title menu
        // was given this same list object, and a new list would leave it reading stale ids.
        titleIdList.Clear();
        titleIdList.AddRange(typeList[nowTypeIndex].Item3);
        // Existing title rows are cleared before the list is rebuilt with the new count.
        transform.Find("Bg/TitleList/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg/TitleList/Viewport").GetComponent<UIWarpContent>().Init(titleIdList.Count);

    }

    /// <summary>
    /// Ids of the titles in the selected category, indexed by row.
    /// </summary>
    private List<short> titleIdList = new List<short>();

    public void onInitTitleItem(GameObject go, int dataIndex) {
        short tid = titleIdList[dataIndex];
        Toggle toggle = go.GetComponent<Toggle>();
        toggle.group = transform.Find("Bg/TitleList/Viewport").GetComponent<ToggleGroup>();
        // The row label comes from the title id, so it always matches titleIdList at that row.
        go.transform.Find("Name").GetComponent<Text>().text = Global.GetInstance.Fairyland.GetTitleName(tid);
        toggle.onValueChanged.AddListener((a) => {
            nowTitleIndex = dataIndex;
            ShowDec();
        });
        // Turning on the first row runs ShowDec, so the pane fills as soon as a category loads.
        if (dataIndex == 0) {
            toggle.isOn = true;
        }
    }

    //获得方法
    public void ShowDec() {
        // The pane shows the title description and the obtaining text joined by ". " in English or
        // by "。" otherwise.
        short tid = titleIdList[nowTitleIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            transform.Find("Bg/Dec/Text").GetComponent<Text>().text = TitleData.GetInstance.GetTtileDec(tid) + ". " + TitleData.GetInstance.GetGetDec(tid);
        } else {
            transform.Find("Bg/Dec/Text").GetComponent<Text>().text = TitleData.GetInstance.GetTtileDec(tid) + "。" + TitleData.GetInstance.GetGetDec(tid);
        }
    }

    /// <summary>
    /// Row of the selected title within titleIdList.
    /// </summary>
    private int nowTitleIndex = 0;

    /// <summary>
    /// Category table filled in Init. Its count sizes the category list.
    /// </summary>
    private List<(string, string, List<short>)> typeList = new List<(string, string, List<short>)>();

    public override void AddComponentTts() {
        // The lambdas capture these variables, not their current zero values. The ids assigned
        // further down are therefore the ones used when the callbacks run.
        int part1DetailMenuId = 0;
        int titleListMenuId = 0;
        int typeListMenuId = CreateMainDynamicElement("称号分类", "Title Categories", (param) => {
            var st = typeList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                PlatformAdaptManage.GetInstance.PlayTextSound(st.Item1, st.Item2);
            } else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                // The row is found by the object name ScrollItem plus the index. Turning it on
                // runs the same path as a tap before focus moves to the title menu.
                transform.Find($"Bg/TypeList/Viewport/Content/ScrollItem{param.Index}").GetComponent<Toggle>().isOn = true;
                JumpToLayer(titleListMenuId, 0);
            } else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction) {
                // Down at the top level closes the whole panel.
                Destroy(gameObject);
            }
        }, typeList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/TypeList/Viewport").GetComponent<UIWarpContent>());

        // The title menu is built over titleIdList. It speaks the title name for each row, opens
        // the detail entry on activation, and returns to categories on Down.
        titleListMenuId = CreateMainDynamicElement("称号", "Titles", (param) => {
            var tup = titleIdList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                PlatformAdaptManage.GetInstance.PlayTextSound(TitleData.GetInstance.GetTitleName(tup));
            } else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                transform.Find($"Bg/TitleList/Viewport/Content/ScrollItem{param.Index}").GetComponent<Toggle>().isOn = true;
                JumpToLayer(part1DetailMenuId);
            } else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(typeListMenuId);
            }
        }, titleIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/TitleList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_LR_SKIP);

        // An unnamed container whose only child reads the description pane.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,
            null, null, GesturesElementControl.GEC_LR_SKIP);


        // The sound string is read from the pane each time it is requested, so it reflects the
        // title most recently selected.
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = this.transform.Find("Bg/Dec/Text").GetComponent<Text>().text;
            } else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(titleListMenuId);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Dec/Text"));


        // Initial focus is placed on the category menu.
        JumpToLayer(typeListMenuId, 0, ScreenArea.Screen_PartI, true);
    }

}

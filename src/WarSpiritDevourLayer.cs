/*
 * Lists the unequipped War Spirits other than a target, and lets the player pick one by touch or
 * by spoken-list gesture. The pick goes through a password check, plus a second confirmation for
 * stars above 2, before a devour request joins it to the target. When a devour completes, OnDevour
 * drops the consumed spirit and rebuilds the list. UpdateItemList must come before Init, because
 * Init both filters by targetUuid and copies it into uuid1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WarSpiritDevourLayer : GameBase
{
    private List<WarSpirit> warSpiritList;
    /// <summary>
    /// Index into warSpiritList of the chosen spirit; -1 means none, and then
    /// OnSynthesizeButtonClick returns at once.
    /// </summary>
    private int nowIndex = -1;
    //吞噬对象的ID
    private string targetUuid = "";
    //缓存ID
    private string uuid1;
    private int part2MenuId = 0;

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(this.gameObject);
        });
        PlayTextSound("请选择需要吞噬的战灵", "Please select the War Spirit to devour.");
        warSpiritList = new List<WarSpirit>();
        // Keeps every spirit that is not equipped and is not the target; with targetUuid still
        // empty, only the equipped filter applies.
        foreach (WarSpirit item in Global.GetInstance.Fairyland.WarSpiritDict.Values)
        {
            if (item.isEquiped == false && item.uuid != targetUuid)
            {
                warSpiritList.Add(item);
            }
        }
        UIWarpContent uiWarpContent = transform.Find("Bg/ItemList/Viewport").GetComponent<UIWarpContent>();
        uiWarpContent.onInitializeItem = onInitItem;
        uiWarpContent.Init(warSpiritList.Count, 0);
        // The devour request uses this copy, so a later UpdateItemList call does not change the
        // target being fed.
        uuid1 = targetUuid;
    }

    public void UpdateItemList(string uuid)
    {
        // Only stores the ID; it takes effect for filtering at the next Init, and OnDestroy passes
        // it to WarSpiritLayer.
        targetUuid = uuid;
    }

    #region 材料菜单初始化

    private void OnSynthesizeButtonClick()
    {
        if (nowIndex == -1)
        {
            return;
        }
        var warSpirit = Global.GetInstance.Fairyland.WarSpiritDict;
        var item = warSpiritList[nowIndex];
        // Gained experience is star squared plus current exp plus the cap of each lower level. For
        // example, star 3, exp 40, lv 3 gives 9 + 40 + GetWarSpiritExpMax(1) +
        // GetWarSpiritExpMax(2).
        int exp = item.star * item.star + item.exp;
        string chinese;
        if (item.lv > 1)
        {
            for (int i = 1; i < item.lv; i++)
            {
                exp += PlayerLevelData.GetInstance.GetWarSpiritExpMax(i);
            }
        }
        var content = string.Format("吞噬后目标战灵将消失，确定要吞噬战灵{0}，获得{1}点经验吗？",
          WarSpiritData.GetInstance.GetItemName(item.id), exp);
        chinese = string.Format("The target War Spirit will disappear after devouring. Are you sure you want to devour War Spirit {0} to gain {1} EXP?",
          WarSpiritData.GetInstance.GetItemName(item.id), exp);
        // Nothing is sent until the password callback fires; spirits above star 2 then need one
        // more confirmation before WarSpiritEnc.Devour.
        Global.GetInstance.Fairyland.UseItemPasswordSure(content, (inputPassword) => {
            if (item.star > 2)
            {
                content = "该战灵品阶超过B,你真的确定要吞噬该战灵吗";
                string english = "The War Spirit's rank is above B. Are you sure you really want to devour it?";
                GameBase.CreateMakeSure(content, () => {
                    WarSpiritEnc.Devour(uuid1, item.uuid);
                }, null, english, false);
            }
            else
            {
                WarSpiritEnc.Devour(uuid1, item.uuid);           
            }
        }, encontent: chinese);
    }

    //界面创建
    private void onInitItem(GameObject go, int dataIndex)
    {
        var icon = go.transform.Find("Icon").GetComponent<Image>();
        var _name = go.transform.Find("Name").GetComponent<Text>();
        var number = go.transform.Find("Number").GetComponent<Text>();
        var _value = go.transform.Find("Value").GetComponent<Text>();
        var warSpirit = Global.GetInstance.Fairyland.WarSpiritDict;
        var item = warSpiritList[dataIndex];
        var warSpiritData = WarSpiritData.GetInstance;
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySpirit", item.id.ToString(), (obj) =>
        {
            icon.sprite = (Sprite)obj;
        });
        _name.text = warSpiritData.GetItemName(item.id);

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            _value.text = string.Format("{0}{1}, Lv {2}",
          warSpiritData.ToItemType(item.type), warSpiritData.ToItemStar(item.star), item.lv);
        }
        else
        {
            _value.text = string.Format("{0}{1},等级{2}",
          warSpiritData.ToItemType(item.type), warSpiritData.ToItemStar(item.star), item.lv);
        }
        
        // Listeners are cleared first so a GameObject set up again for another index does not also
        // fire for its earlier index.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(() =>
        {
            OnMenuClick(dataIndex);
        });
        go.SetActive(true);
    }

    private void OnMenuClick(int dataIndex)
    {
        // Clicking the selected row again clears the selection; clicking another row selects it
        // and opens the confirmation straight away.
        if (nowIndex == dataIndex)
        {
            nowIndex = -1;
        }
        else
        {
            nowIndex = dataIndex;

            OnSynthesizeButtonClick();
        }
    }
    #endregion
    /// <summary>
    /// Relies on nowIndex still naming the devoured entry. It removes that spirit from the shared
    /// dictionary and the local list, then rebuilds the scrolling list with the smaller count.
    /// </summary>
    public void OnDevour(WarSpirit item)
    {
        Global.GetInstance.Fairyland.RmoveWarSpirit(warSpiritList[nowIndex].uuid);
        warSpiritList.RemoveAt(nowIndex);
        transform.Find("Bg/ItemList/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg/ItemList/Viewport").GetComponent<UIWarpContent>().Init(warSpiritList.Count, 0);
        //更新内容
        WarSpiritLayer warSpiritLayer = GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritLayer>("WarSpiritLayer");
        if (warSpiritLayer == null)
        {
            return;
        }
        warSpiritLayer.UpdatePanle();
        nowIndex = -1;
    }

    private void OnDestroy()
    {
        RemoveGesturesListener(this);
        WarSpiritLayer warSpiritLayer = GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritLayer>("WarSpiritLayer");
        if (warSpiritLayer != null)
        {
            // Hands targetUuid to WarSpiritLayer.reSetIndex when that layer is still found.
            warSpiritLayer.reSetIndex(targetUuid);
        }
    }

    public override void AddComponentTts()
    {

        // Exposes the same warSpiritList as a spoken dynamic list, with CellForRow answering both
        // its speech and activation callbacks.
        part2MenuId = CreateMainDynamicElement(
            "吞噬战灵选择", "Devour War Spirit Selection",
            this.CellForRow, warSpiritList, ScreenArea.Screen_PartI,
          GesturesActionType.AT_CALLBACKTEXT, UIObject: this.transform.Find("Bg/ItemList/Viewport").GetComponent<UIWarpContent>());
    }

    /// <summary>
    /// 展示item列表callback
    /// </summary>
    /// <param name="param"></param>
    void CellForRow(DGCallbackParams param)
    {

        // Speech reads the row at param.Index. Activation selects that row and goes straight to
        // confirmation, never toggling the selection off as OnMenuClick does.
        if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
        {
            var warSpirit = Global.GetInstance.Fairyland.WarSpiritDict;
            var dataSource = warSpiritList;

            string cb_SoundText = string.Empty;
            WarSpirit item = dataSource[param.Index];
            cb_SoundText = string.Format("{0}、点击吞噬战灵",
              WarSpiritData.GetInstance.GetShortDec(item)
            );

            string english = string.Format("{0}, click to devour War Spirit",
              WarSpiritData.GetInstance.GetShortDec(item)
            );
            PlatformAdaptManage.GetInstance.PlayTextSound(cb_SoundText, english);
        }
        else if (param.Type == ActionCallBackUpdate.Update_cb_function)
        {
            nowIndex = param.Index;
            this.OnSynthesizeButtonClick();
        }
    }
}

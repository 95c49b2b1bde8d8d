/*
 * Runs the mount management screen. It shows the player's mounts in a UIWarpContent list and a
 * rotatable 3D model of the selected mount, and it fills the property, growth, level and skill
 * panels from horseList[nowIndex]. The button handlers confirm through dialogs, often a password
 * prompt from UseItemPasswordSure, and then send a request through HorseEnc. The methods whose
 * names end in Success apply results afterwards and refresh the screen. nowIndex is shared by
 * nearly every method, so it must be a valid index into horseList before any panel, text builder
 * or request runs. AddComponentTts builds a gesture and voice menu tree that reads the same list
 * and index, and every text comes in Chinese and English depending on UseEnglish.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// PlayFinishSound, Init and AddComponentTts override GameBase members. Dialogs, messages and
/// menu-building helpers such as Msg, CreateMakeSure, JumpToLayer and CreateMenuElement come from
/// the base class.
/// </summary>
public class HorseLayer : GameBase
{
    private Drag drag;
    private Transform horseicon;
    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private UIWarpContent horseUIUIWarpContent;
    /// <summary>
    /// Array taken from Fairyland.HorseToArray. Its positions match the data indexes the warp list
    /// hands to onInitHorseItem and the Index stored on each UIWarpContentItem. It stays null until
    /// UpdateHorseList first runs with bReplace true.
    /// </summary>
    private HomeHorse[] horseList;
    private InputField inputField;
    [SerializeField]
    private RawImage rawimage;
    /// <summary>
    /// Position of the selected mount in horseList. onInitHorseItem sets it once to the first
    /// riding mount it meets, and clicks and the success handlers set it after that. All SpellXxx
    /// builders, ShowSkillIcon and the request handlers index horseList with it, with no bounds
    /// check.
    /// </summary>
    private int nowIndex;
    private Button[] giftSkillBtn;
    /// <summary>
    /// Toggles in the order onInitHorseItem receives them. The list is cleared on every
    /// UpdateHorseList. Code indexes it with nowIndex and with the voice menu's param.Index, so it
    /// relies on item creation order matching data index order.
    /// </summary>
    private List<Toggle> horseItemList = new List<Toggle>();
    /// <summary>
    /// Becomes false after the first riding mount is found. Later list rebuilds therefore never
    /// move nowIndex back to the riding mount.
    /// </summary>
    private bool isfrist = true;
    //TTS相关
    int part1MenuId;
    //语音
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Horse");
        return;
    }

    public override void Init()
    {
        // Init clears this reference. No other code here reads it.
        inputField = null;
        //关闭按钮的单击事件
        closeButton.onClick.AddListener(() =>
        {
            // Closing destroys the whole layer object, so the registered callbacks go away with
            // it.
            Destroy(gameObject);
        });

        // The UICamera on HorseIcon renders the mount model. SetRole receives the loaded prefab
        // and a fixed -50, and the same call is repeated wherever the model changes.
        UICamera chujie = transform.Find("Bg/HorseMainPanel/HorseIcon").GetComponent<UICamera>();
        // The panel is shown and the list is built only when the player owns at least one mount.
        // With zero mounts the panel keeps whatever active state the prefab gives it, and nowIndex
        // is never used.
        if (Global.GetInstance.Fairyland.HorseCount() > 0)
        {
            transform.Find("Bg/HorseMainPanel").gameObject.SetActive(true);
            //初始化坐骑列表
            UpdateHorseList();
            // Relies on the warp list having already created the toggle for nowIndex inside
            // UpdateHorseList. nowIndex is 0 unless onInitHorseItem met a riding mount.
            horseItemList[nowIndex].isOn = true;
            // A HorseId of 0 means the player is not riding, so the model of the selected list
            // entry is shown. Otherwise the model for the ridden HorseId is shown, whatever entry
            // is selected.
            if (RoleController.GetInstance.HorseId == 0)
            {
                GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", HorseData.GetInstance.GetModel(horseList[nowIndex].model), (obj) =>
                {
                    chujie.SetRole(obj as GameObject, -50);
                    // Assigning onDrag with = replaces any earlier handler, so loading models
                    // again does not stack rotations. Horizontal drag turns the model around Y by
                    // -delta.x, so a drag with delta.x = 10 turns it by -10 degrees.
                    chujie.GetComponent<Drag>().onDrag = delta =>
                    {
                        if (chujie.Role != null)
                        {
                            chujie.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
                        }
                    };
                });
            }
            else      //骑着坐骑
            {
                // Same loading and drag setup as the non-riding branch, but the model comes from
                // the ridden HorseId.
                GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", HorseData.GetInstance.GetModel(RoleController.GetInstance.HorseId), (obj) =>
                {
                    chujie.SetRole(obj as GameObject, -50);
                    chujie.GetComponent<Drag>().onDrag = delta =>
                    {
                        if (chujie.Role != null)
                        {
                            chujie.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
                        }
                    };
                });
            }
        }

        //坐骑图鉴按钮回调
        transform.Find("Bg/HorseWikiBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Opens the HorseWiki scene. The false is passed straight to LoadScene.
            GameEnvironment.GetInstance.LoadScene("HorseWiki", false);
        });
    }

    /// <summary>
    /// 更新坐骑列表
    /// </summary>
    /// <param name="bReplace">是否置空下标</param>
    public void UpdateHorseList(bool bReplace = true)
    {
        // The toggle list is emptied before the warp list is rebuilt. Otherwise toggles from the
        // old items would stay at the front and shift every index.
        horseItemList.Clear();
        horseUIUIWarpContent.ClearAll();
        // The callback is set before Init because Init creates the items and calls onInitHorseItem
        // for each one.
        horseUIUIWarpContent.onInitializeItem = onInitHorseItem;  //回调
        GlobalHome globalhome = Global.GetInstance.Fairyland;
        // With bReplace false the current array is kept, so nowIndex keeps pointing at the same
        // entry while the items are redrawn. AddExpSuccess uses this form.
        if (bReplace)
        {
            horseList = globalhome.HorseToArray();
        }
        // Asks the warp list for one item per mount, starting at data index 0. An empty array
        // creates no items.
        horseUIUIWarpContent.Init(horseList.Length, 0);//这里进行初始化，Item的索引是从0开始。


        // With no mounts, ShowHorseInfo is skipped because it would index an empty horseList.
        if (horseList.Length != 0)
        {
            // This path runs only when the panel was hidden, for example after ClearHorseInfo, and
            // mounts exist again. Init activates the panel before calling here, so Init never
            // registers the voice menu through this branch.
            if (!transform.Find("Bg/HorseMainPanel").gameObject.activeSelf)
            {
                transform.Find("Bg/HorseMainPanel").gameObject.SetActive(true);
                //如果不显示就添加TTS
                AddComponentTts();
            }
            // Fills the panels for the current nowIndex. A caller that shrank the list must first
            // reset nowIndex to a valid value, as RestHorseSuccess does.
            ShowHorseInfo();
        }
    }
    private void OnHorseToggleClick(Toggle go)
    {
        // The data index comes from the item component at click time, not from a value stored when
        // the listener was added.
        int index = go.GetComponent<UIWarpContentItem>().Index;
        HomeHorse horse = horseList[index];
        // The model loads asynchronously, so the panels below refresh right away and the 3D model
        // changes when the callback arrives.
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", HorseData.GetInstance.GetModel(horse.model), (obj) =>
        {
            UICamera chujie = transform.Find("Bg/HorseMainPanel/HorseIcon").GetComponent<UICamera>();
            chujie.SetRole(obj as GameObject, -50);
            chujie.GetComponent<Drag>().onDrag = delta =>
            {
                if (chujie.Role != null)
                {
                    chujie.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
                }
            };
        });
        nowIndex = (byte)index;
        // Refreshes all panels for the newly selected mount.
        ShowHorseInfo();
    }
    /// <summary>
    /// The warp list calls this for each item it builds, passing the item object and its data
    /// index. It records the toggle, puts it in the list's ToggleGroup so only one can be on, fills
    /// the icon, name, level text and riding marker, and wires the click.
    /// </summary>
    private void onInitHorseItem(GameObject go, int dataIndex)
    {
        Toggle temp = go.GetComponent<Toggle>();
        horseItemList.Add(temp);
        temp.group = horseUIUIWarpContent.GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("Item/Icon").GetComponent<Image>();
        Text name = go.transform.Find("Item/Name").GetComponent<Text>();
        Text level = go.transform.Find("Item/Level").GetComponent<Text>();
        GameObject status = go.transform.Find("Item/state").gameObject;
        // The state marker is visible only for mounts flagged isRide. The first such entry also
        // fixes the initial selection while isfrist is still true.
        if (horseList[dataIndex].isRide)
        {
            if (isfrist == true)
            {
                nowIndex = dataIndex;
                isfrist = false;
            }
            status.SetActive(true);
        }
        else
        {
            status.SetActive(false);
        }
        // The icon sprite is loaded from Icon/JyHorse under the model number as text, and it is
        // applied when loading finishes.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyHorse", horseList[dataIndex].model.ToString(), (obj) =>
        {
            icon.sprite = obj as Sprite;
        });
        name.text = HorseData.GetInstance.GetName(horseList[dataIndex].model);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // The star count goes first in the text, so level 5 at 2 stars reads "2 Star Lv.5",
            // and "2星5级" in Chinese.
            level.text = string.Format("{1} Star Lv.{0}", horseList[dataIndex].level, horseList[dataIndex].StarLevel);
        }
        else
        {
            level.text = string.Format("{1}星{0}级", horseList[dataIndex].level, horseList[dataIndex].StarLevel);
        }
        // Clicks go through the EXUI component rather than the Toggle, and they pass the toggle so
        // the index is read from its UIWarpContentItem.
        go.GetComponent<EXUI>().onClick.AddListener(() => { OnHorseToggleClick(temp); });
    }

    /// <summary>
    /// 显示坐骑信息
    /// </summary>
    public void ShowHorseInfo()
    {
        // Every panel reads horseList[nowIndex], so horseList must be non-empty and nowIndex in
        // range.
        GameObject panel = transform.Find("Bg/HorseMainPanel").gameObject;

        GameObject obj1 = panel.transform.Find("PropertyPanel").gameObject;
        obj1.transform.Find("Text").GetComponent<Text>().text = SpellPropertyInfo();

        GameObject obj2 = panel.transform.Find("XiShuPanel").gameObject;
        obj2.transform.Find("Text").GetComponent<Text>().text = SpellXiShuInfo();

        // ShowSkillIcon finds its own slot transforms, so obj3 is only fetched here.
        GameObject obj3 = panel.transform.Find("SkillPanel").gameObject;
        ShowSkillIcon();

        GameObject obj4 = panel.transform.Find("LevelPanel").gameObject;
        obj4.transform.Find("Text").GetComponent<Text>().text = SpellLevelInfo();

        // The ride button shows the action a click would take, so a mount already riding shows
        // "Rest"/"休息" and any other shows "Ride"/"骑乘".
        Text starInfo = transform.Find("Bg/HorseMainPanel/XiShuPanel/RideBtn/Text").GetComponent<Text>();
        if (horseList[nowIndex].isRide)
        {
            starInfo.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Rest" : "休息";
        }
        else
        {
            starInfo.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Ride" : "骑乘";
        }
    }

    /// <summary>
    /// Builds the property panel text for the current mount. {0} is the move speed HorseData gives
    /// for its id and current star level, {1} to {12} are stored stats, and {13} is level × 2, so
    /// level 10 shows 20. The voice property layer in AddComponentTts reads the same values one by
    /// one in the same order.
    /// </summary>
    public string SpellPropertyInfo()
    {
        HomeHorse horse = horseList[nowIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            return string.Format(" Mount Stats\n Move Speed: {0}\n Mana: {1}\n HP Max: {2}\n MP Max: {3}\n Speed: {4}\n Dodge: {5}\n Hit: {6}\n Crit Rate: {7}\n \n Five Elements\n Metal Enh: {8}\n Wood Enh: {9}\n Water Enh: {10}\n Fire Enh: {11}\n Earth Enh: {12}\n Boldness: {13}", HorseData.GetInstance.GetAddSpeed(horse.id, horse.StarLevel),
            horse.lingli, horse.xueqi, horse.zhenqi, horse.speed, horse.horseDodge, horse.horseHit, horse.horseCrit, horse.jinStregthen, horse.muStrengthen, horse.shuiStrengthen, horse.huoStrengthen, horse.tuStrengthen, horse.level * 2);
        }
        return string.Format(" 坐骑属性\n 移动速度：{0}\n 增加灵力：{1}\n 增加血气上限：{2}\n 增加真气上限：{3}\n 增加速度：{4}\n 增加闪避：{5}\n 增加命中：{6}\n 增加暴击概率：{7}\n \n 五行属性\n 金系强化：{8}\n 木系强化：{9}\n 水系强化：{10}\n 火系强化：{11}\n 土系强化：{12}\n 气魄：{13}", HorseData.GetInstance.GetAddSpeed(horse.id, horse.StarLevel),
            horse.lingli, horse.xueqi, horse.zhenqi, horse.speed, horse.horseDodge, horse.horseHit, horse.horseCrit, horse.jinStregthen, horse.muStrengthen, horse.shuiStrengthen, horse.huoStrengthen, horse.tuStrengthen, horse.level * 2);
    }

    /// <summary>
    /// Builds the growth text. Each growth figure is HorseData's maximum gift for the mount id
    /// times 0.1f, so a stored 85 shows as 8.5. {5}, the star level, is printed right after the
    /// name, as in "Name3 Star".
    /// </summary>
    public string SpellXiShuInfo()
    {
        HomeHorse horse = horseList[nowIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            return string.Format("{0}{5} Star\n Mana Growth: {1}\n HP Growth: {2}\n MP Growth: {3}\n Speed Growth: {4}", HorseData.GetInstance.GetName(horse.model), HorseData.GetInstance.GetMaxLingliGift(horse.id) * 0.1f,
           HorseData.GetInstance.GetMaxXueqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxZhenqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxSpeedGift(horse.id) * 0.1f, horse.StarLevel);
        }
        return string.Format("{0}{5}星\n 灵力成长：{1}\n 血气成长：{2}\n 真气成长：{3}\n 速度成长：{4}", HorseData.GetInstance.GetName(horse.model), HorseData.GetInstance.GetMaxLingliGift(horse.id) * 0.1f,
        HorseData.GetInstance.GetMaxXueqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxZhenqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxSpeedGift(horse.id) * 0.1f, horse.StarLevel);
    }

    /// <summary>
    /// Shows current exp against the exp MountUpLvData gives for the current level, so level 4 with
    /// 120 of 300 reads "Growth: 120/300".
    /// </summary>
    public string SpellLevelInfo()
    {
        HomeHorse horse = horseList[nowIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            return string.Format("Level: {0}\nGrowth: {1}/{2}\nStar: {3}", horse.level, horse.exp, MountUpLvData.GetInstance.GetUpExp(horse.level), horse.StarLevel);
        }
        return string.Format("等级：{0}\n成长：{1}/{2}\n星级：{3}", horse.level, horse.exp, MountUpLvData.GetInstance.GetUpExp(horse.level), horse.StarLevel);
    }

    /// <summary>
    /// 放生坐骑
    /// </summary>
    public void OnRestHorseClick()
    {
        // The null check only covers a list never built. nowIndex is still assumed to be in range.
        // The mount id goes through ReleaseMountsPetData to a return id, and that id decides the
        // stone reward. A reward of 0 adds a warning step before the normal confirmation.
        if (horseList != null)
        {
            short SelHorseID = ReleaseMountsPetData.GetInstance.GetRestHorseID((short)horseList[nowIndex].id);   //返还的坐骑id

            int getIngotNumber = ReleaseMountsPetData.GetInstance.GetIngotNumber(SelHorseID);
            if (getIngotNumber == 0)
            {
                GameBase.CreateMakeSure("该坐骑放生后无法获得灵石，是否继续放生", () =>
                {
                    InputPassword(getIngotNumber);
                }, null, "Releasing this mount grants no Spirit Stones. Continue?");
            }
            else
            {
                InputPassword(getIngotNumber);

            }

        }
    }
    /// <summary>
    /// Two confirmations come before any request is sent. The first is a plain yes/no dialog. Its
    /// confirm opens a password prompt with stronger wording, and the prompt's callback sends
    /// either the rewarded or the unrewarded release request, depending on getIngotNumber.
    /// </summary>
    void InputPassword(int getIngotNumber)
    {
        string getIngotTips;
        string enIngotTips;
        // The mount is captured here, so the request targets the mount selected when the dialog
        // opened even if nowIndex changes while the dialogs are up.
        HomeHorse horse = horseList[nowIndex];
        // Only the wording depends on this. A count of 5 adds "并获得5灵石" and " and get 5 Spirit
        // Stones".
        if (getIngotNumber > 0)                      // 返还坐骑
        {
            getIngotTips = "并获得" + getIngotNumber.ToString() + "灵石";
            enIngotTips = " and get " + getIngotNumber.ToString() + " Spirit Stones";
        }
        else
        {
            getIngotTips = "且不会获得灵石";
            enIngotTips = " and get no Spirit Stones";
        }

        string content = string.Format("是否确认放生当前坐骑{0}({1}星{2}级){3}，放生后无法找回。",
            HorseData.GetInstance.GetName(horse.model), horse.StarLevel, horse.level, getIngotTips);
        string enContent = string.Format("Are you sure you want to release {0} ({1} Star Lv.{2}){3}? It cannot be recovered.",
            HorseData.GetInstance.GetName(horse.model), horse.StarLevel, horse.level, enIngotTips);

        // The first dialog gets the first-round text. The lambda reassigns the captured content
        // and enContent only after confirmation, so the password prompt shows the "really sure"
        // wording.
        GameBase.CreateMakeSure(content, () =>
        {
            content = string.Format("您真的确认放生当前坐骑{0}({1}星{2}级){3}吗？",
                HorseData.GetInstance.GetName(horse.model), horse.StarLevel, horse.level, getIngotTips);
            enContent = string.Format("Are you really sure you want to release {0} ({1} Star Lv.{2}){3}?",
                HorseData.GetInstance.GetName(horse.model), horse.StarLevel, horse.level, enIngotTips);


            Global.GetInstance.Fairyland.UseItemPasswordSure(content, (string inputPassword) =>
            {
                // getIngotNumber is captured from the outer call, so the request type matches the
                // reward shown in both prompts.
                if (getIngotNumber > 0)              //放生返还灵石
                {
                    HorseEnc.GetLingShiReleaseHorse(horse.uuid, inputPassword);
                }
                else
                {
                    HorseEnc.UncompensatedReleaseHorse(horse.uuid, inputPassword);
                }
            }, false, enContent);


        }, null, enContent);

    }
    /// <summary>
    /// 放生坐骑成功
    /// </summary>
    public void RestHorseSuccess()
    {
        // Removes the mount locally and resets the selection to 0 before rebuilding, because the
        // old nowIndex could be past the end of the shorter array.
        Global.GetInstance.Fairyland.RemoveHorse(horseList[nowIndex].uuid);
        nowIndex = 0;
        UpdateHorseList();
        if (horseList.Length != 0)
        {
            // UpdateHorseList has already refreshed the panels when mounts remain. This call shows
            // the same data again before the voice focus moves to the mount list.
            ShowHorseInfo();
            JumpToLayer(part1MenuId, -1, ScreenArea.Screen_PartI);
            // The first remaining mount's model replaces the released one, with the same
            // drag-to-rotate setup as Init.
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", HorseData.GetInstance.GetModel(horseList[nowIndex].model), (obj) =>
            {
                UICamera chujie = transform.Find("Bg/HorseMainPanel/HorseIcon").GetComponent<UICamera>();
                chujie.SetRole(obj as GameObject, -50);
                chujie.GetComponent<Drag>().onDrag = delta =>
                {
                    if (chujie.Role != null)
                    {
                        chujie.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
                    }
                };
            });
        }
        else
        {
            // With the list empty, the main panel is hidden and voice focus goes to menu 0.
            ClearHorseInfo();
            JumpToLayer(0, -1, ScreenArea.Screen_PartI);
        }
    }
    /// <summary>
    /// 骑乘坐骑
    /// </summary>
    public void OnRideClick()
    {
        // Sends a single toggle request without saying which state is wanted. The new state comes
        // back through ChangeHorseSuccess.
        if (horseList != null)
        {
            HorseEnc.SelectRide(horseList[nowIndex].uuid);     //请求骑乘或者休息状态改变  0为休息   1为骑乘状态
        }
    }
    /// <summary>
    /// 坐骑状态更改成功
    /// </summary>
    /// <param name="state">0为休息   1为骑乘状态</param>
    public void ChangeHorseSuccess(byte state)
    {
        // The marker is taken from the toggle at nowIndex, which assumes the selection has not
        // changed since the request was sent.
        GameObject status = horseItemList[nowIndex].transform.Find("Item/state").gameObject;
        switch (state)
        {
            case 0:
                // The player model is unmounted in both branches before any new riding state is
                // applied.
                if (RoleController.GetInstance.IsRide)
                {
                    RoleController.GetInstance.SetHorse(0);
                }
                status.SetActive(true);
                status.transform.Find("Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Ride" : "骑乘";
                AudioManager.PlayAudio("Sound/Surround/quxiaoqicheng");
                Msg("休息中", "Resting");
                break;
            case 1:
                if (RoleController.GetInstance.IsRide)
                {
                    RoleController.GetInstance.SetHorse(0);
                }
                // Only the ride branch resets the riding data in Fairyland before the local flag
                // on this entry is set below.
                Global.GetInstance.Fairyland.ResetRideHorse();
                status.transform.Find("Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Rest" : "休息";
                status.SetActive(false);
                Msg("骑乘中", "Riding");
                break;
        }
        // Updates this entry's local flag so the panels and voice text have the new state before
        // the refreshed list arrives. A state other than 0 or 1 changes nothing here, but the two
        // refresh requests below are still sent.
        if (state == 0)                         //请求是骑乘还是休息
        {
            horseList[nowIndex].isRide = false;
        }
        else if (state == 1)
        {
            horseList[nowIndex].isRide = true;
        }
        HorseEnc.GetHorseList();                 //重新更新坐骑表    
        CreateRoleEnc.RequestRoleInfo();      //重算人物属性
    }
    /// <summary>
    /// 显示技能图标
    /// </summary>
    public void ShowSkillIcon()
    {
        // Slot objects are named skill1, skill2 and so on, and only the first skillList.Count
        // slots are updated. Unlocked slots show "Not Learned" until isGet. Locked slots show the
        // star level that unlocks them.
        Transform skillContent = transform.Find("Bg/HorseMainPanel/SkillPanel/ViewPort/Content");
        List<HorseSkill> horseSkill = horseList[nowIndex].skillList;
        for (byte i = 0; i < horseSkill.Count; ++i)
        {
            // A copy is needed because all lambdas would otherwise capture the same loop variable
            // and see its final value.
            int _index = i;
            HorseSkill skill = horseSkill[_index];
            EXUI skillBtn = skillContent.transform.Find("skill" + (_index + 1)).GetComponent<EXUI>();

            // The icon loads asynchronously, and the captured skillBtn makes each sprite land in
            // its own slot.
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyHorseSkill", HorseSkilldata.GetInstance.GetSkillIcon(skill.id).ToString(), (obj) =>
            {
                skillBtn.GetComponent<Image>().sprite = obj as Sprite;
            });
            int haveGetNum = horseList[nowIndex].StarLevel;
            // Number of unlocked slots by star: 1 star gives 2, 2 stars give 5, 3 stars give 8.
            int getNum = 2 + (haveGetNum - 1) * 3;
            if (_index < getNum)
            {
                if (skill.isGet)
                {
                    skillBtn.transform.Find("Text").GetComponent<Text>().text = "";
                }
                else
                    skillBtn.transform.Find("Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Not Learned" : "未领悟";
            }
            else
            {
                // The unlock star is (index + 1) / 3 + 1 with integer division. Index 0 and 1 give
                // 1, index 2 to 4 give 2, and index 5 to 7 give 3. This matches the unlock count
                // above.
                skillBtn.transform.Find("Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Unlock at {0} Star", (_index + 1) / 3 + 1) : string.Format("{0}星解锁", (_index + 1) / 3 + 1);
            }
            // Listeners are cleared first because this runs on every ShowHorseInfo, and without it
            // hovering would call ShowSkillDec several times.
            skillBtn.onPointerEnter.RemoveAllListeners();
            skillBtn.onPointerEnter.AddListener(() => ShowSkillDec(_index));
        }
    }
    /// <summary>
    /// 没有坐骑清除相关信息
    /// </summary>
    public void ClearHorseInfo()
    {
        // The panel is hidden before the rebuild. If the fresh list has mounts again,
        // UpdateHorseList shows the panel and registers the voice menu once more.
        transform.Find("Bg/HorseMainPanel").gameObject.SetActive(false);
        UpdateHorseList();
    }

    /// <summary>
    /// 坐骑成长点击
    /// </summary>
    public void OnAddExpClick()
    {
        // The prompt includes the bag count of item 12302, and the three options request 1, 10 or
        // 100 upgrades through OnAddExp.
        if (horseList != null)
        {
            GameBase.CreateMakeSelect((MakeSelectLayer obj) =>
            {
                obj.SetContent(string.Format("成长达到一定值时坐骑等级自动提升，坐骑等级提升后会根据成长属性不同提升相应的属性，并提升2点气魄。是否使用星魂提升当前坐骑的成长值，每次提升需要消耗1个星魂，当前拥有星魂{0}个，确定提升请选择提升方式", Global.GetInstance.Fairyland.GetBagItemNum(12302)),
                    string.Format("Mount level increases automatically when growth reaches a certain value. Leveling up increases attributes and gives 2 Spirit. Use Star Soul to increase growth? Each upgrade costs 1 Star Soul. You have {0} Star Souls. Choose upgrade method:", Global.GetInstance.Fairyland.GetBagItemNum(12302)));

                obj.AddOption("提升1次", () =>
                {
                    OnAddExp(1);
                }, 0, "Upgrade 1 time");
                obj.AddOption("提升10次", () =>
                {
                    OnAddExp(10);
                }, 0, "Upgrade 10 times");
                obj.AddOption("提升100次", () =>
                {
                    OnAddExp(100);
                }, 0, "Upgrade 100 times");

            });
        }
    }
    /// <summary>
    /// The count is a byte, so the largest option, 100, fits. The mount is read from
    /// horseList[nowIndex] only when the password callback runs.
    /// </summary>
    void OnAddExp(byte times)
    {
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (inputPassWord) =>
        {
            HorseEnc.AddExp(horseList[nowIndex].uuid, times);
        }, false);
    }

    /// <summary>
    /// 成长成功
    /// </summary>
    /// <param name="level">升级后的等级</param>
    /// <param name="exp">成长值</param>
    /// <param name="uuid"></param>
    public void AddExpSuccess(ushort level, int exp, string uuid)
    {
        // The mount is looked up by uuid in Fairyland instead of through nowIndex.
        var horse = Global.GetInstance.Fairyland.FindHorse(uuid);
        // A level change asks for the whole list again, since other values may depend on level.
        // Without one, only level and exp are patched locally.
        if (horse.level != level)
        {
            HorseEnc.GetHorseList();
        }
        horse.level = level;
        horse.exp = exp;
        // Rebuilds the items while keeping the current array and selection, then refreshes the
        // panels.
        UpdateHorseList(false);
        Msg(string.Format("提升成功，目前等级{0}，成长值{1}", level, exp),
            string.Format("Upgrade successful. Current Lv.{0}, Growth {1}", level, exp));
    }

    public void ShowSkillDec(int index)
    {
        // Logs the list length and both indexes on every call.
        Debug.LogWarning(string.Format("horseList:{0} nowIndex:{1} index:{2}", horseList.Length, nowIndex, index));
        // index must be below the current mount's skill count. The voice skill layer calls this
        // for slots 0 to 7.
        HorseSkill skill = horseList[nowIndex].skillList[index];
        string name = string.Format("Bg/HorseMainPanel/SkillPanel/ViewPort/Content/skill{0}", index + 1);
        StringBuilder sb = new StringBuilder();
        StringBuilder enSb = new StringBuilder();
        // Uses the same unlock-star formula as ShowSkillIcon, so slot index 4 reads "天赋技能5 … 2星".
        sb.AppendFormat("天赋技能{0}\n{1}\n{2}星", index + 1, HorseSkilldata.GetInstance.GetName(skill.id), (index + 1) / 3 + 1);
        enSb.AppendFormat("Talent Skill {0}\n{1}\n{2} Star", index + 1, HorseSkilldata.GetInstance.GetName(skill.id), (index + 1) / 3 + 1);


        int haveGetNum = horseList[nowIndex].StarLevel;
        int getNum = 2 + (haveGetNum - 1) * 3;
        // Unlocked but unlearned slots get " 未领悟"/" Not Learned" and locked slots get " 未解锁"/" Not
        // Unlocked". Learned slots get no suffix.
        if (index < getNum)
        {
            if (!skill.isGet)
            {
                sb.Append(" 未领悟");
                enSb.Append(" Not Learned");
            }
        }
        else
        {
            sb.Append(" 未解锁");
            enSb.Append(" Not Unlocked");
        }
        sb.AppendFormat("\n{0}", HorseSkilldata.GetInstance.GetSkillDec(skill.id));
        enSb.AppendFormat("\n{0}", HorseSkilldata.GetInstance.GetSkillDec(skill.id));
        // The finished text goes to Detail for that slot's EXUI. The language comes from
        // UseEnglish, which is not declared in this class.
        Detail(this.transform.Find(name).GetComponent<EXUI>(), UseEnglish ? enSb.ToString() : sb.ToString(), "none");
    }


    /// <summary>
    /// 升星按钮单击
    /// </summary>
    public void OnAddStarClick()
    {
        // Stars stop at 3. Below that, the mount's star-up type picks the item name, 21 for the
        // advanced item and 16 for the normal one. Any other type leaves the name null, which
        // formats as empty text.
        if (horseList != null)
        {
            if (horseList[nowIndex].StarLevel < 3)
            {
                string starItemName = null;
                string enStarItemName = null;
                var starId = HorseData.GetInstance.GetUpStarType(horseList[nowIndex].id);
                if (starId == 21)
                {
                    starItemName = "高级坐骑之灵";
                    enStarItemName = "Adv. Mount Spirit";
                }
                else if (starId == 16)
                {
                    starItemName = "坐骑之灵";
                    enStarItemName = "Mount Spirit";
                }
                // The prompt shows the speed for StarLevel + 1 and the item count for the current
                // star from MountUpStarsData. The English text swaps the order of count and name
                // through {2} {1}.
                Global.GetInstance.Fairyland.UseItemPasswordSure(
                    string.Format("坐骑升星后其等级上限可增加15级，且移动速度提升至{0}，并解锁3个技能，本次升星需要消耗{1}{2}个，请问是否确定升星？",
                    HorseData.GetInstance.GetAddSpeed(horseList[nowIndex].id, horseList[nowIndex].StarLevel + 1),
                    starItemName, MountUpStarsData.GetInstance.GetUpStarItem(horseList[nowIndex].StarLevel)),
                    (string inputPassword) =>
                    {
                        // The mount is read from horseList[nowIndex] when the password callback
                        // runs.
                        HorseEnc.AddStar(horseList[nowIndex].uuid);                                //发送升星信息
                    }, false,
                    string.Format("Star Up increases max level by 15, speed to {0}, and unlocks 3 skills. Consumes {2} {1}. Confirm?",
            HorseData.GetInstance.GetAddSpeed(horseList[nowIndex].id, horseList[nowIndex].StarLevel + 1),
            enStarItemName, MountUpStarsData.GetInstance.GetUpStarItem(horseList[nowIndex].StarLevel)));
            }
            else
            {
                GameBase.Msg("坐骑已达到最高3星，无法继续提升星级", "Mount reached max 3 Stars.");
            }
        }
    }

    /// <summary>
    /// 升星成功
    /// </summary>
    /// <param name="level"></param>
    public void OnUpStarSuccess(short level, string horseuuid)
    {
        // Applies the new star locally, requests a fresh list, then shows a message whose confirm
        // action does nothing.
        AudioManager.PlayAudio("Sound/Game/shengxing");
        var horse = Global.GetInstance.Fairyland.FindHorse(horseuuid);
        horse.StarLevel = level;
        HorseEnc.GetHorseList();
        GameBase.CreateMakeSure(string.Format("升星成功！当前坐骑升为{0}星坐骑，移动速度提升至{1}，等级上限增加15级，解锁3个技能栏", horse.StarLevel,
            HorseData.GetInstance.GetAddSpeed(horse.id, level)),
        () =>
        {

        }, null, string.Format("Star Up success! Mount is now {0} Star. Speed {1}, max level +15, 3 skill slots unlocked.", horse.StarLevel,
            HorseData.GetInstance.GetAddSpeed(horse.id, level)));
    }

    /// <summary>
    /// 领悟创建
    /// </summary>
    public void OnGraspClick()
    {
        if (horseList != null)
        {
            // Counts learned skills. At fewer than 8 learned, the cost and chance shown are the
            // ones HorseSkilldata gives for the next ordinal, hasGraspnum + 1.
            List<HorseSkill> horseSkill = horseList[nowIndex].skillList;             //获取坐骑技能
            int hasGraspnum = 0;
            foreach (var item in horseSkill)
            {
                if (item.isGet)
                {
                    hasGraspnum++;
                }
            }
            if (hasGraspnum < 8)
            {
                float proRandom = HorseSkilldata.GetInstance.GetSkillPro(hasGraspnum + 1);
                GameBase.CreateMakeSelect((MakeSelectLayer obj) =>
                {
                    // The chance is shown as proRandom × 0.01f, so a proRandom of 2500 reads as
                    // 25%.
                    obj.SetContent(string.Format("是否使用给当前坐骑领悟技能？每次领悟需要消耗{0}个月魂，每次领悟有{1}%概率成功，是否确定要领悟？",
                        HorseSkilldata.GetInstance.GetGraspNum(hasGraspnum + 1), (proRandom * 0.01f)),
                        string.Format("Comprehend skill for this mount? Consumes {0} Moon Souls per try with {1}% success rate. Confirm?", HorseSkilldata.GetInstance.GetGraspNum(hasGraspnum + 1), (proRandom * 0.01f)));

                    // Both options ask for a password and then request 1 or 10 attempts for the
                    // mount at nowIndex.
                    obj.AddOption("领悟1次", () =>
                    {
                        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (inputPassword) =>
                        {
                            HorseEnc.GraspSkill(horseList[nowIndex].uuid, 1);
                        }, false);
                    }, 0, "Comprehend 1 time");

                    obj.AddOption("领悟10次", () =>
                    {
                        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (inputPassword) =>
                        {
                            HorseEnc.GraspSkill(horseList[nowIndex].uuid, 10);
                        }, false);
                    }, 0, "Comprehend 10 times");

                });
            }
            else
            {
                GameBase.Msg("已经领悟全部技能", "All skills comprehended");
            }
        }
    }
    /// <summary>
    /// 领悟成功
    /// 领悟是否成功，0为概率不中，成功时后面数值就是技能ID
    /// </summary>
    /// <param name="id"></param>
    /// <param name="uuid"></param>
    public void OnGraspSuccess(int id, string uuid)
    {
        // The learned count is taken before the refreshed list arrives, so hasGraspnum + 1 is the
        // ordinal of the skill just activated. Three skills already learned gives "第4个".
        if (id != 0)
        {
            List<HorseSkill> horseSkill = horseList[nowIndex].skillList;
            int hasGraspnum = 0;
            foreach (var item in horseSkill)
            {
                if (item.isGet)
                {
                    hasGraspnum++;
                }
            }
            AudioManager.PlayAudio("Sound/Game/EnvelopeSucess");
            GameBase.Msg(string.Format("领悟成功，激活第{0}个技能{1}：{2}", hasGraspnum + 1, HorseSkilldata.GetInstance.GetName(id), HorseSkilldata.GetInstance.GetSkillDec(id)),
                string.Format("Comprehend success! Activated skill {0} {1}: {2}", hasGraspnum + 1, HorseSkilldata.GetInstance.GetName(id), HorseSkilldata.GetInstance.GetSkillDec(id)));
            // Requests the list again so the local skill flags pick up the new skill.
            HorseEnc.GetHorseList();                                                //更新坐骑列表
        }
        else
        {
            AudioManager.PlayAudio("Sound/Game/EnvelopeFailure");
            GameBase.Msg("很可惜,失败了", "Unfortunately, it failed.");
        }
    }

    /// <summary>
    /// 坐骑变身点击
    /// </summary>
    public void OnSwitchClick()
    {
        // Transforming changes only the model (appearance). The required item comes from the
        // mount's base id, and 0 means this mount cannot transform at all.
        HomeHorse curHorse = horseList[nowIndex];
        int propId = HorseData.GetInstance.GetSwitchID((byte)curHorse.id);

        if (propId == 0)
        {
            GameBase.Msg("当前坐骑无法变身", "Current mount cannot transform");
            return;
        }
        GameBase.CreateDialog((dlg) =>
        {
            string nHorseName = HorseData.GetInstance.GetName(curHorse.model);
            dlg.SetContent(nHorseName,
                string.Format("当前坐骑的原身是<color=yellow>{0}</color>，现身是<color=green>{1}</color>，变身后仅改变坐骑外观，坐骑属性和技能不会发生变化，请选择你要变身的目标。",
                HorseData.GetInstance.GetName(curHorse.id), nHorseName),
                true, null, null,
                string.Format("Original form is <color=yellow>{0}</color>, current is <color=green>{1}</color>. Transform only changes appearance, not stats or skills. Select target:",
                HorseData.GetInstance.GetName(curHorse.id), nHorseName));
            // Lists every model except the current appearance whose switch item is non-zero and
            // equal to this mount's item. Item 12304 accepts any such model.
            List<byte> okHorse = HorseData.GetInstance.GetAllHorseModel();
            for (int okHorseNum = 0; okHorseNum < okHorse.Count; okHorseNum++)
            {
                byte horseid = okHorse[okHorseNum];

                if (horseid == curHorse.model)
                {
                    continue;
                }

                int needPropId = HorseData.GetInstance.GetSwitchID(horseid);
                if (needPropId == 0)
                {
                    continue;
                }

                if (!(propId == needPropId || propId == 12304))
                {
                    continue;
                }

                string nName = HorseData.GetInstance.GetName(horseid);
                dlg.AddOption(nName, () =>
                {
                    // The cost count comes from the target model and the item name from
                    // HomeItemData, so each option prompts with its own price.
                    string content = string.Format("将<color=yellow>{0}</color>变身为<color=green>{1}</color>需要<color=yellow>{2}</color>个<color=green>{3}</color>，你确定要变身吗？",
                   nHorseName, nName, HorseData.GetInstance.GetSwitchNum(horseid),
                   HomeItemData.GetInstance.GetItemName(needPropId));
                    string enContent = string.Format("Transform <color=yellow>{0}</color> to <color=green>{1}</color>? Costs <color=yellow>{2}</color> <color=green>{3}</color>. Confirm?",
                   nHorseName, nName, HorseData.GetInstance.GetSwitchNum(horseid),
                   HomeItemData.GetInstance.GetItemName(needPropId));

                    Global.GetInstance.Fairyland.UseItemPasswordSure(content, (string inputPassword) =>
                    {
                        // Mode 0 asks for a change of appearance only.
                        HorseEnc.SwitchModel(curHorse.uuid, horseid, 0);
                    }, false, enContent);
                });
            }
        }, false);
    }

    /// <summary>
    /// 坐骑变魂点击
    /// </summary>
    public void OnSwitchSoulClick()
    {
        // Soul switching changes the base id itself. Unlike OnSwitchClick, there is no early exit
        // for item 0, so targets are any models whose switch item equals this mount's.
        HomeHorse curHorse = horseList[nowIndex];
        int propId = HorseData.GetInstance.GetSwitchID((byte)curHorse.id);
        GameBase.CreateDialog((dlg) =>
        {
            string nHorseName = HorseData.GetInstance.GetName(curHorse.model);
            string oHorseName = HorseData.GetInstance.GetName(curHorse.id);

            dlg.SetContent(nHorseName,
                string.Format("当前坐骑的原身是<color=yellow>{0}</color>，现身是<color=green>{1}</color>，变魂后会改变原身、属性和技能，如变身过则现身不会变化，请选择你要变魂的目标。",
                oHorseName, nHorseName),
                true, null, null,
                string.Format("Original form <color=yellow>{0}</color>, current <color=green>{1}</color>. Soul Switch changes original form, stats, and skills. Current appearance won't change if transformed. Select target:",
                oHorseName, nHorseName));
            List<byte> okHorse = HorseData.GetInstance.GetAllHorseModel();
            for (int okHorseNum = 0; okHorseNum < okHorse.Count; okHorseNum++)
            {
                byte horseid = okHorse[okHorseNum];

                // Compares with the base id, not the model, so a transformed mount can still
                // switch to the form it currently looks like.
                if (horseid == curHorse.id)
                {
                    continue;
                }

                int needPropId = HorseData.GetInstance.GetSwitchID(horseid);
                if (needPropId != propId)
                {
                    continue;
                }

                string nName = HorseData.GetInstance.GetName(horseid);
                dlg.AddOption(nName, () =>
                {

                    // The default cost is 40 of the item. Target 8 costs 30 of the item plus 1400
                    // stones, and a null {4} formats as nothing.
                    int num = 40;
                    int num2 = 0;
                    if (horseid == 8)
                    {
                        num2 = 1400;
                        num = 30;
                    }
                    string content = string.Format("将原身<color=yellow>{0}</color>变魂为<color=green>{1}</color>需要<color=yellow>{2}</color>个<color=green>{3}</color>{4}，你确定要变魂吗？",
                       oHorseName, nName, num,
                       HomeItemData.GetInstance.GetItemName(needPropId), num2 > 0 ? "和" + num2 + "仙石" : null);
                    string enContent = string.Format("Soul Switch <color=yellow>{0}</color> to <color=green>{1}</color>? Costs <color=yellow>{2}</color> <color=green>{3}</color>{4}. Confirm?",
                       oHorseName, nName, num,
                       HomeItemData.GetInstance.GetItemName(needPropId), num2 > 0 ? " and " + num2 + " Immortal Stones" : null);

                    Global.GetInstance.Fairyland.UseItemPasswordSure(content, (string inputPassword) =>
                    {
                        // Mode 1 asks for a soul switch.
                        HorseEnc.SwitchModel(curHorse.uuid, horseid, 1);
                    }, false, enContent);
                });
            }
        }, false);
    }

    /// <summary>
    /// 变身成功
    /// </summary>
    public void SwitchModelSuccess()
    {
        //刷新坐骑列表
        UpdateHorseList(true);
        // After the rebuild, the same position is selected again so its new model is loaded and
        // the panels refresh. The guard skips this when the list became shorter than nowIndex + 1.
        if (horseItemList.Count > nowIndex)
        {
            OnHorseToggleClick(horseItemList[nowIndex]);
        }
    }

    /// <summary>
    ///  显示可以详细显示的内容
    /// </summary>
    public override void AddComponentTts()
    {
        // The lambdas below capture these locals as variables, not values. Callbacks created
        // before the ids are set, such as the mount list jumping to part1DetailMenuId, read the
        // ids assigned further down when they run.
        int part1DetailMenuId = 0;
        int part2DetailMenuId = 0;
        int part3DetailMenuId = 0;
        // A missing list gives a single "no mounts" entry instead of the swipeable mount list.
        if (horseList != null)
        {
            //第一层可用滑动手势点
            part1MenuId = CreateMainDynamicElement(
                "坐骑", "Mount", (param) =>
                {
                    if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                    {
                        string str = string.Format("{0},星级{1}等级{2}，{3}", HorseData.GetInstance.GetName(horseList[param.Index].model),
                            horseList[param.Index].StarLevel, horseList[param.Index].level, horseList[param.Index].isRide ? "骑乘中" : "休息中");
                        var strEn = string.Format("{0}, Star {1} Level {2}, {3}", HorseData.GetInstance.GetName(horseList[param.Index].model),
                            horseList[param.Index].StarLevel, horseList[param.Index].level, horseList[param.Index].isRide ? "Riding" : "Resting");
                        PlatformAdaptManage.GetInstance.PlayTextSound(str, strEn);

                    }
                    else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                    {
                        // The toggle is set on and the click handler runs by hand, so selecting by
                        // gesture updates nowIndex, the model and the panels just as a tap would.
                        horseItemList[param.Index].isOn = true;
                        OnHorseToggleClick(horseItemList[param.Index]);
                        //跳转
                        JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
                    }
                }, horseItemList, ScreenArea.Screen_PartI, UIObject: this.horseUIUIWarpContent);
        }
        else
        {
            CreateMainMenuElement("你没有任何坐骑", "You don't have any mounts");
        }
        CreateMainMenuElement("坐骑图鉴", "Mount Handbook",
            UIObject: transform.Find("Bg/HorseWikiBtn").GetComponent<Button>());

        // These three entries act as menu containers: one for the selected mount's details, one
        // for the eight skill slots, and one for the sixteen property lines. GEC_LR_SKIP is passed
        // to each.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part3DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        // Speaks the growth panel. enStr starts as the Chinese text and is replaced only in
        // English mode, so SoundString always gets the string for the active language.
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                HomeHorse horse = horseList[nowIndex];
                string str = string.Format("{0}{5}星、灵力成长{1}、血气成长{2}、真气成长{3}、速度成长{4}", HorseData.GetInstance.GetName(horse.model),
                                HorseData.GetInstance.GetMaxLingliGift(horse.id) * 0.1f,
                    HorseData.GetInstance.GetMaxXueqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxZhenqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxSpeedGift(horse.id) * 0.1f, horse.StarLevel);
                string enStr = str;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    enStr = string.Format("{0}{5} Star, Mana Growth {1}, HP Growth {2}, MP Growth {3}, Speed Growth {4}", HorseData.GetInstance.GetName(horse.model),
                                HorseData.GetInstance.GetMaxLingliGift(horse.id) * 0.1f,
                    HorseData.GetInstance.GetMaxXueqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxZhenqiGift(horse.id) * 0.1f, HorseData.GetInstance.GetMaxSpeedGift(horse.id) * 0.1f, horse.StarLevel);
                }
                cb.SoundString = enStr;

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // The down gesture returns to the mount list, positioned at that list's current
                // sound entry.
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/XiShuPanel"));
        // The spoken maximum level is 15 × star: 1 gives 15, 2 gives 30, 3 gives 45. At 3 stars
        // the star-up hint is blanked. Any other star value leaves the maximum at 0.
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                HomeHorse horse = horseList[nowIndex];
                int level = 0;
                string msg = "坐骑升星后其等级上限增加15级";
                string enMsg = "Star Up increases max level by 15";
                if (horse.StarLevel == 1)
                {
                    level = 15;
                }
                else if (horse.StarLevel == 2)
                {
                    level = 30;
                }
                else if (horse.StarLevel == 3)
                {
                    level = 45;
                    msg = "";
                    enMsg = "";
                }

                string str = string.Format("当前等级{0},上限等级{4},{5},当前成长值{1},升级所需成长值{2},星级{3}"
                    , horse.level, horse.exp, MountUpLvData.GetInstance.GetUpExp(horse.level), horse.StarLevel, level, msg);
                string enStr = str;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    enStr = string.Format("Level {0}, Max Level {4}, {5}, Growth {1}, Needed {2}, Star {3}"
                        , horse.level, horse.exp, MountUpLvData.GetInstance.GetUpExp(horse.level), horse.StarLevel, level, enMsg);
                }
                cb.SoundString = enStr;

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/LevelPanel"));


        // One entry per skill slot. index is copied each pass so every callback keeps its own slot
        // number.
        for (int i = 0; i < 8; i++)
        {
            int index = i + 0;
            CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                Transform skillBtn = transform.Find(string.Format("Bg/HorseMainPanel/SkillPanel/ViewPort/Content/skill{0}", index + 1));
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // The detail popup is shown first, and the scroll and highlight below are
                    // skipped when the pointer already sits inside the 100-pixel box to the right
                    // of and below the slot's position.
                    ShowSkillDec(index);
                    Vector3 vv = Input.mousePosition;
                    if ((vv.x - skillBtn.position.x > 0) && ((vv.x - skillBtn.position.x) < 100) && ((vv.y - skillBtn.position.y > -100)) && ((vv.y - skillBtn.position.y < 0)))
                    {
                        return;
                    }
                    // Scrolls the content 100 per slot, with the offset capped at 5 for the last
                    // two slots (index 6 and 7). Slot 3 moves it to x = -300.
                    int xx = index;
                    if (8 - index < 3)
                        xx = 5;
                    transform.Find("Bg/HorseMainPanel/SkillPanel/ViewPort/Content").localPosition = Vector3.left * (xx) * 100;
                    GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").position = skillBtn.position;
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    // Going down returns to the detail layer and fires the slot's pointer-exit
                    // event as if the pointer had left it.
                    JumpToLayer(part1DetailMenuId,
                     GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                    skillBtn.GetComponent<EXUI>().onPointerExit.Invoke();
                }
            }, ScreenArea.Screen_PartI, UIObject:
            transform.Find(string.Format("Bg/HorseMainPanel/SkillPanel/ViewPort/Content/skill{0}", index + 1)));

        }

        // This entry has fixed speech text. Its function gesture enters the skill-slot layer.
        CreateMenuElement(part1DetailMenuId, "坐骑技能列表共8项", "Mount skill list, 8 items total", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                //跳转二级菜单，滑动选中技能格子
                JumpToLayer(part2DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/SkillPanel"),
            DetailText: "坐骑技能信息详情上滑进入", EnDetailText: "Swipe up for mount skill details");

        // English speech uses SpellPropertyInfo with line breaks turned into commas and colons
        // removed. Chinese speech reads the panel's text, turns "/" into ",上限" and line breaks
        // into "、", drops full-width colons, and adds a hint. Function enters the property-line
        // layer.
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = SpellPropertyInfo().Replace("\n", ",").Replace(":", "");
                }
                else
                {
                    cb.SoundString = string.Format("{0}、确定可进入详细朗读", transform.Find("Bg/HorseMainPanel/PropertyPanel/Text").GetComponent<Text>().text.Replace("/", ",上限").Replace("\n", "、").Replace("：", ""));
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                JumpToLayer(part3DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/PropertyPanel"));

        // The spoken label follows the same riding check as the ride button text. Function invokes
        // the button's onClick, so whatever the scene wires to it runs.
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (horseList[nowIndex].isRide)
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Rest" : "休息按钮";
                }
                else
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Ride" : "骑乘按钮";
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/HorseMainPanel/XiShuPanel/RideBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/XiShuPanel/RideBtn"), DetailText: "坐骑骑乘和休息状态的切换", EnDetailText: "Switch between Ride and Rest state");

        // This entry and the ones after it follow one pattern: function invokes the onClick of a
        // scene button found by path, and down returns to the mount list. Each path must exist
        // when AddComponentTts runs, or GetComponent is called on a null Transform.
        CreateMenuElement(part1DetailMenuId, "升星", "Star Up", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/HorseMainPanel/XiShuPanel/StarBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/XiShuPanel/StarBtn").GetComponent<Button>(), DetailText: "提升坐骑的星级，解锁技能栏和坐骑等级限制", EnDetailText: "Star Up mount to unlock skill slots and max level");
        CreateMenuElement(part1DetailMenuId, "放生", "Release", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/HorseMainPanel/XiShuPanel/FangShengBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/XiShuPanel/FangShengBtn").GetComponent<Button>(), DetailText: "放生坐骑", EnDetailText: "Release the mount");
        CreateMenuElement(part1DetailMenuId, "提升", "Upgrade", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/HorseMainPanel/LevelPanel/UpdateBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/LevelPanel/UpdateBtn").GetComponent<Button>(), DetailText: "提升坐骑的属性，附加到人物属性上", EnDetailText: "Upgrade mount stats, added to character stats");
        CreateMenuElement(part1DetailMenuId, "领悟", "Comprehend", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/HorseMainPanel/LevelPanel/ComprehendBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/LevelPanel/ComprehendBtn").GetComponent<Button>(), DetailText: "领悟坐骑技能，技能有属性加成", EnDetailText: "Comprehend skills for stats bonus");
        CreateMenuElement(part1DetailMenuId, "变魂", "Soul Switch", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/HorseMainPanel/LevelPanel/SwitchSoulBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/LevelPanel/SwitchSoulBtn").GetComponent<Button>(), DetailText: "变换为其他坐骑，属性与技能更换", EnDetailText: "Switch to another mount, stats and skills change");
        CreateMenuElement(part1DetailMenuId, "变身", "Transform", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/HorseMainPanel/LevelPanel/SwitchBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId,
                     GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        },
        ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/HorseMainPanel/LevelPanel/SwitchBtn").GetComponent<Button>(),
            DetailText: "将外观更换为其他同级别坐骑，属性与技能不变", EnDetailText: "Change appearance to another mount of same level, stats and skills unchanged");

        // Sixteen property lines in the same order as SpellPropertyInfo. Index 0 and 9 are section
        // headings, 1 is the speed from HorseData, 15 is level × 2, and the rest are stored
        // fields. Any other index would leave the text empty.
        for (int i = 0; i < 16; i++)
        {
            int index = i;
            CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    HomeHorse horse = horseList[nowIndex];
                    string str = string.Empty;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        if (index == 0)
                        {
                            str = string.Format("Mount Stats");
                        }
                        else if (index == 1)
                        {
                            str = string.Format("Move Speed {0}", HorseData.GetInstance.GetAddSpeed(horse.id, horse.StarLevel));
                        }
                        else if (index == 2)
                        {
                            str = string.Format("Add Mana {0}", horse.lingli);
                        }
                        else if (index == 3)
                        {
                            str = string.Format("Add Max HP {0}", horse.xueqi);
                        }
                        else if (index == 4)
                        {
                            str = string.Format("Add Max MP {0}", horse.zhenqi);
                        }
                        else if (index == 5)
                        {
                            str = string.Format("Add Speed {0}", horse.speed);
                        }
                        else if (index == 6)
                        {
                            str = string.Format("Add Dodge {0}", horse.horseDodge);
                        }
                        else if (index == 7)
                        {
                            str = string.Format("Add Hit {0}", horse.horseHit);
                        }
                        else if (index == 8)
                        {
                            str = string.Format("Add Crit {0}", horse.horseCrit);
                        }
                        else if (index == 9)
                        {
                            str = string.Format("Five Elements");
                        }
                        else if (index == 10)
                        {
                            str = string.Format("Metal Enh {0}", horse.jinStregthen);
                        }
                        else if (index == 11)
                        {
                            str = string.Format("Wood Enh {0}", horse.muStrengthen);
                        }
                        else if (index == 12)
                        {
                            str = string.Format("Water Enh {0}", horse.shuiStrengthen);
                        }
                        else if (index == 13)
                        {
                            str = string.Format("Fire Enh {0}", horse.huoStrengthen);
                        }
                        else if (index == 14)
                        {
                            str = string.Format("Earth Enh {0}", horse.tuStrengthen);
                        }
                        else if (index == 15)
                        {
                            str = string.Format("Boldness {0}", horse.level * 2);
                        }
                    }
                    else
                    {
                        if (index == 0)
                        {
                            str = string.Format("坐骑属性");
                        }
                        else if (index == 1)
                        {
                            str = string.Format("移动速度{0}", HorseData.GetInstance.GetAddSpeed(horse.id, horse.StarLevel));
                        }
                        else if (index == 2)
                        {
                            str = string.Format("增加灵力{0}", horse.lingli);
                        }
                        else if (index == 3)
                        {
                            str = string.Format("增加血气上限{0}", horse.xueqi);
                        }
                        else if (index == 4)
                        {
                            str = string.Format("增加真气上限{0}", horse.zhenqi);
                        }
                        else if (index == 5)
                        {
                            str = string.Format("增加速度{0}", horse.speed);
                        }
                        else if (index == 6)
                        {
                            str = string.Format("增加闪避{0}", horse.horseDodge);
                        }
                        else if (index == 7)
                        {
                            str = string.Format("增加命中{0}", horse.horseHit);
                        }
                        else if (index == 8)
                        {
                            str = string.Format("增加暴击概率{0}", horse.horseCrit);
                        }
                        else if (index == 9)
                        {
                            str = string.Format("五行属性");
                        }
                        else if (index == 10)
                        {
                            str = string.Format("金系强化{0}", horse.jinStregthen);
                        }
                        else if (index == 11)
                        {
                            str = string.Format("木系强化{0}", horse.muStrengthen);
                        }
                        else if (index == 12)
                        {
                            str = string.Format("水系强化{0}", horse.shuiStrengthen);
                        }
                        else if (index == 13)
                        {
                            str = string.Format("火系强化{0}", horse.huoStrengthen);
                        }
                        else if (index == 14)
                        {
                            str = string.Format("土系强化{0}", horse.tuStrengthen);
                        }
                        else if (index == 15)
                        {
                            str = string.Format("气魄{0}", horse.level * 2);
                        }
                    }
                    // An empty string is assigned if no branch matched. The loop bound keeps index
                    // within 0 to 15.
                    cb.SoundString = str;

                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    // Going down returns to the detail layer at its current sound entry.
                    JumpToLayer(part1DetailMenuId,
                         GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }, ScreenArea.Screen_PartI,
            UIObject: transform.Find("Bg/HorseMainPanel/PropertyPanel/Text"));
        }
    }
}

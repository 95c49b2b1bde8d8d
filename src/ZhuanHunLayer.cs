/*
 * Runs a screen that converts one secondary attribute of a piece of equipment into an attribute
 * the item lacks, through both list views and a parallel gesture and voice menu. Picking an item
 * fills propertyKeys and propertyValue with its positive non-main attributes, and fills
 * changePropertys with its attributes that are not positive. Choosing a source and then a target
 * passes both to EquipEnc.GetZhuanHun. OnGetZhuanHunBack turns the returned value into an
 * after-conversion preview list. Confirming asks for a password before calling EquipEnc.ZhuanHun.
 * OnZhuanHunSuccess writes the result into the equipment data, reports it and closes the screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Kit;


//转魂
/// <summary>
/// 转魂
/// </summary>
public class ZhuanHunLayer : GameBase
{
    /// <summary>
    /// Zero-based row of the selected item; the equipment type looked up for that row is this value
    /// plus one.
    /// </summary>
    int equipIndex;
    EquipmentInfo Equip;
    UIWarpContent equipViewport;
    UIWarpContent atrributeViewport;
    UIWarpContent changeViewport;
    UIWarpContent atrributeViewport2;
    /// <summary>
    /// 带上转化结果的副属性值
    /// </summary>
    Dictionary<byte, int> newPropertyValue;
    /// <summary>
    /// 当前已选的副属性
    /// </summary>
    byte nowAtrribute;
    /// <summary>
    /// 目标副属性
    /// </summary>
    byte targetAtrribute;
    /// <summary>
    /// 转化后属性2Id
    /// </summary>
    int Atrribute2PId;
    /// <summary>
    /// Filled by onInitEquipItem in the order the equipment rows are initialised. The voice menu
    /// indexes into it by row, so it must line up with the row indices.
    /// </summary>
    List<Toggle> equipToggleList = new List<Toggle>();
    /// <summary>
    /// Source candidates, in the fixed order ShowProperty checks them. This list and propertyValue
    /// are filled together, so their counts always match.
    /// </summary>
    List<byte> propertyKeys = new List<byte>();
    Dictionary<byte, int> propertyValue = new Dictionary<byte, int>();
    /// <summary>
    /// Preview order: a copy of propertyKeys with the converted source replaced by the target in
    /// the same slot.
    /// </summary>
    List<byte> newPropertyKey = new List<byte>();
    List<byte> changeItems = new List<byte>();
    /// <summary>
    /// Attributes whose value is zero or below. They can never appear in propertyValue, which is
    /// why ChangeAttribute can add the target key without a duplicate.
    /// </summary>
    List<byte> changePropertys = new List<byte>();
    #region init
    public override void Init()
    {
        // Closing simply destroys the layer object, so any selection in progress is dropped.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(this.gameObject);
        });

        transform.Find("Bg/Save").GetComponent<Button>().onClick.AddListener(OnChangeAttribute);

        equipViewport = transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>();

        equipViewport.onInitializeItem = onInitEquipItem;
        // One row per item reported by GetEquipCount. Each row is later resolved by type as its
        // index plus one.
        equipViewport.Init(Global.GetInstance.Fairyland.GetEquipCount(), 0);


        atrributeViewport = transform.Find("Bg/ContentBg1/Viewport").GetComponent<UIWarpContent>();
        atrributeViewport.onInitializeItem = onInitArrtibuteItem;

        changeViewport = transform.Find("Bg/Chose/Viewport").GetComponent<UIWarpContent>();
        changeViewport.onInitializeItem = onInitChangeItem;

        atrributeViewport2 = transform.Find("Bg/ContentBg2/Viewport").GetComponent<UIWarpContent>();
        atrributeViewport2.onInitializeItem = onInitArrtibuteItem2;

        JumpToLayer(0, -1, ScreenArea.Screen_PartI);
    }

    void onInitEquipItem(GameObject go, int dataIndex)
    {
        Toggle temp = go.GetComponent<Toggle>();
        equipToggleList.Add(temp);

        // All equipment toggles share the ToggleGroup on the equipment viewport, so selecting one
        // row turns the others off.
        temp.group = transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();


        UpdateEquipItem(go);

        Toggle toggle1 = temp;
        EXUI exUi = go.GetComponent<EXUI>();
        // Listeners are cleared before adding a new one so that re-initialising the same row does
        // not stack click handlers.
        exUi.onClick.RemoveAllListeners();
        exUi.onClick.AddListener(() => { OnEquipToggleClick(toggle1); });

    }


    void onInitArrtibuteItem(GameObject go, int dataIndex)
    {
        // dataIndex indexes propertyKeys, and the display value is looked up by that key in
        // propertyValue.
        go.transform.Find("LingliLogo/Text").GetComponent<Text>().text = AtrributeTypeToString(propertyKeys[dataIndex]);
        go.transform.Find("Text").GetComponent<Text>().text = propertyValue[propertyKeys[dataIndex]].ToString();

        Button button = go.GetComponent<Button>();
        // The index is copied into a local so the click handler keeps this row's index.
        int index = dataIndex;
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            nowAtrribute = propertyKeys[index];
            if (nowAtrribute == GetEquipMainAtrri(Equip.id))
            {
                Msg("装备主属性无法转化", "The main attribute of the equipment cannot be converted.", true);
                return;
            }
            Debug.Log("nowAtrribute" + nowAtrribute);
            changeItems = new List<byte>(propertyKeys);
            changeViewport.ClearAll();
            // The target list is sized from changePropertys, so it offers only attributes the item
            // currently lacks.
            changeViewport.Init(changePropertys.Count, 0);
        });
    }

    void onInitChangeItem(GameObject go, int dataIndex)
    {
        // The target is captured per row, so each button sets its own attribute as
        // targetAtrribute.
        byte dataId = changePropertys[dataIndex];
        go.transform.Find("LingliLogo/Text").GetComponent<Text>().text = AtrributeTypeToString(dataId);
        Button button = go.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            targetAtrribute = dataId;
            OnChangeItemClick();
        });
    }

    private void OnChangeItemClick()
    {
        // Sends the equipment type together with the chosen source and target; nothing here
        // changes local data.
        EquipEnc.GetZhuanHun(Equip.type, nowAtrribute, targetAtrribute);
    }

    /// <summary>
    /// Builds the preview from the returned value and moves the voice menu to the confirmation
    /// layer. Atrribute2PId is set in AddComponentTts and stays 0 until that has run.
    /// </summary>
    public void OnGetZhuanHunBack(short nValue)
    {
        ChangeAttribute(nowAtrribute, targetAtrribute, nValue);
        JumpToLayer(Atrribute2PId, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Works on copies, so the current attribute lists stay intact. For example, keys [HP, Attack]
    /// with HP 30, converted HP to Speed with value 12, become keys [Speed, Attack] with Speed 12
    /// and Attack unchanged.
    /// </summary>
    void ChangeAttribute(byte nowAtrribute, byte targetAtrribute, short value)
    {
        newPropertyKey.Clear();
        newPropertyKey.AddRange(propertyKeys);
        newPropertyValue = new Dictionary<byte, int>(propertyValue);
        for (int i = 0; i < newPropertyKey.Count; i++)
        {
            if (newPropertyKey[i] == nowAtrribute)
            {
                newPropertyKey[i] = targetAtrribute;
                newPropertyValue.Remove(nowAtrribute);
                newPropertyValue.Add(targetAtrribute, value);
            }
        }

        atrributeViewport2.ClearAll();
        atrributeViewport2.Init(newPropertyValue.Count, 0);
    }

    /// <summary>
    /// Maps an attribute code to its range from RecastData for the current Equip. Codes not listed,
    /// including Boldness, give 0 for both bounds.
    /// </summary>
    void getMinAndMax(byte type, out short min, out short max)
    {
        switch (type)
        {
            case (byte)AtrributeType.Mana:
                min = RecastData.GetInstance.GetManaOne(Equip.id);
                max = RecastData.GetInstance.GetManaMax(Equip.id);
                break;
            case (byte)AtrributeType.HP:
                min = RecastData.GetInstance.GetHPOne(Equip.id);
                max = RecastData.GetInstance.GetHPMax(Equip.id);
                break;
            case (byte)AtrributeType.MP:
                min = RecastData.GetInstance.GetMPOne(Equip.id);
                max = RecastData.GetInstance.GetMPMax(Equip.id);
                break;
            case (byte)AtrributeType.Attack:
                min = RecastData.GetInstance.GetAttackOne(Equip.id);
                max = RecastData.GetInstance.GetAttackMax(Equip.id);
                break;
            case (byte)AtrributeType.Defense:
                min = RecastData.GetInstance.GetDefenseOne(Equip.id);
                max = RecastData.GetInstance.GetDefenseMax(Equip.id);
                break;
            case (byte)AtrributeType.Speed:
                min = RecastData.GetInstance.GetSpeedOne(Equip.id);
                max = RecastData.GetInstance.GetSpeedMax(Equip.id);
                break;
            default:
                min = 0;
                max = 0;
                break;
        }
    }

    void onInitArrtibuteItem2(GameObject go, int dataIndex)
    {
        go.transform.Find("LingliLogo/Text").GetComponent<Text>().text = AtrributeTypeToString(newPropertyKey[dataIndex]);
        go.transform.Find("Text").GetComponent<Text>().text = newPropertyValue[newPropertyKey[dataIndex]].ToString();
    }

    void UpdateEquipItem(GameObject go)
    {
        if (go != null)
        {
            // The row index plus one is used as the equipment type to fetch.
            int index = go.GetComponent<UIWarpContentItem>().Index;
            EquipmentInfo info = Global.GetInstance.Fairyland.FindEquipByType((byte)(index + 1));
            Image icon = go.transform.Find("Icon").GetComponent<Image>();
            Text name = go.transform.Find("Name").GetComponent<Text>();
            Text lv = go.transform.Find("Level").GetComponent<Text>();
            Text type = go.transform.Find("Type").GetComponent<Text>();

            // The icon loads asynchronously, so the sprite is assigned when the callback runs,
            // which may be after the rest of the row is filled.
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyEquip", EquipData.GetInstance.GetIcon(info.id).ToString(), obj =>
            {
                icon.sprite = (Sprite)obj;
            });

            name.text = EquipData.GetInstance.GetEquipName(info.id);
            // The English level is written as "Lv.N", and the other language puts the level number
            // before a suffix.
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                lv.text = "Lv." + EquipData.GetInstance.GetEquipLv(info.id);
            }
            else
            {
                lv.text = EquipData.GetInstance.GetEquipLv(info.id) + "级";
            }
            type.text = EquipmentTypeToString(info.type);
        }
    }

    private void OnEquipToggleClick(Toggle go)
    {
        int index = go.GetComponent<UIWarpContentItem>().Index;
        // The row index is narrowed to a byte before it is stored.
        equipIndex = (byte)index;

        Equip = Global.GetInstance.Fairyland.FindEquipByType((byte)(equipIndex + 1));
        ShowProperty();
        // Both selections are reset to 0, which OnChangeAttribute treats as "nothing chosen". A
        // source or target from a previously selected item therefore cannot carry over.
        nowAtrribute = 0;
        targetAtrribute = 0;
        // All three lists are cleared first, so stale rows from the last item disappear even when
        // this item has nothing to convert.
        atrributeViewport.ClearAll();
        changeViewport.ClearAll();
        atrributeViewport2.ClearAll();
        if (propertyKeys.Count == 0)
        {
            PlayTextSound("该装备没有可转化的副属性", "This equipment has no secondary attributes that can be converted.");
            return;
        }

        // The source list is rebuilt only when at least one attribute is convertible; otherwise
        // only the spoken notice plays.
        atrributeViewport.Init(propertyValue.Count, 0);
    }

    void ShowProperty()
    {
        propertyKeys.Clear();
        propertyValue.Clear();
        changePropertys.Clear();

        // The call order Mana, HP, MP, Attack, Defense, Speed sets the row order in both lists.
        // Boldness is never checked, so it is never a source or a target.
        CheckProperty(Equip.id, Equip.mana, (byte)AtrributeType.Mana);
        CheckProperty(Equip.id, Equip.hp, (byte)AtrributeType.HP);
        CheckProperty(Equip.id, Equip.mp, (byte)AtrributeType.MP);
        CheckProperty(Equip.id, Equip.attack, (byte)AtrributeType.Attack);
        CheckProperty(Equip.id, Equip.defence, (byte)AtrributeType.Defense);
        CheckProperty(Equip.id, Equip.speed, (byte)AtrributeType.Speed);

    }

    /// <summary>
    /// A positive value becomes a source unless it is the main attribute, which is skipped
    /// entirely. A value of zero or below becomes a target. For example, with main attribute
    /// Attack, Attack 50 is skipped and HP 0 becomes a target.
    /// </summary>
    void CheckProperty(short id, short value, byte index)
    {
        if (value > 0)
        {
            if (GetEquipMainAtrri(id) == index)
            {
                return;
            }
            propertyKeys.Add(index);
            propertyValue.Add(index, value);
        }
        else
        {
            changePropertys.Add(index);
        }
    }

    #endregion

    void OnChangeAttribute()
    {
        // Returns without doing anything until both a source and a target have been chosen since
        // the last equipment selection.
        if (nowAtrribute == 0 || targetAtrribute == 0)
        {
            return;
        }
        // The real conversion is sent only from the password callback, which passes the entered
        // password along with the type, source and target.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null,(inputPassword) =>
        {
            EquipEnc.ZhuanHun(Equip.type, nowAtrribute, targetAtrribute, inputPassword);
        });
    }

    public void OnZhuanHunSuccess(byte euqipType, byte oldAtrribute, byte newAtrribute, short newValue)
    {
        EquipmentInfo info = Global.GetInstance.Fairyland.FindEquipByType(euqipType);
        // The old value is read before it is zeroed, so the message can report how much was
        // converted.
        short value = GetItemValue(info, oldAtrribute);
        // The source is set to 0 and the target to newValue on the info returned for euqipType.
        // For example, HP 30 converted to Speed 12 leaves HP 0 and Speed 12.
        SetItemValue(info, oldAtrribute, 0);
        SetItemValue(info, newAtrribute, newValue);

        // 获取转换后的属性信息
        string msg = $"转魂珠使用成功,{EquipData.GetInstance.GetEquipName(info.id)}的{value}点{AtrributeTypeToString(oldAtrribute, false)}转化为{newValue}点{AtrributeTypeToString(newAtrribute, false)}";
        string english = String.Format("Soul Bead used successfully. {0}'s {1} points of {2} converted to {3} points of {4}", EquipData.GetInstance.GetEquipName(info.id), value, AtrributeTypeToString(oldAtrribute, true), newValue, AtrributeTypeToString(newAtrribute, true));
        Msg(msg, english, true);

        // 输出转化信息到聊天框
        AddSystemChat(PlatformAdaptManage.GetInstance.UseEnglish ? english : msg);
        // The layer closes after a successful conversion, so a further conversion requires opening
        // it again.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Passing null follows the platform language setting, while true or false forces English or
    /// the other language for spoken text. Unknown types return an empty string.
    /// </summary>
    string EquipmentTypeToString(byte tempType, bool? forceEnglish = null)
    {
        string str = "";
        if (forceEnglish ?? PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (tempType)
            {
                case (byte)EquipmentType.Weapon: str = "Weapon"; break;
                case (byte)EquipmentType.Hat: str = "Hat"; break;
                case (byte)EquipmentType.Cloth: str = "Cloth"; break;
                case (byte)EquipmentType.Necklace: str = "Necklace"; break;
                case (byte)EquipmentType.Belt: str = "Belt"; break;
                case (byte)EquipmentType.Shoes: str = "Shoes"; break;
                case (byte)EquipmentType.Magic: str = "Magic Weapon"; break;
                case (byte)EquipmentType.Ring: str = "Ring"; break;
            }
        }
        else
        {
            switch (tempType)
            {
                case (byte)EquipmentType.Weapon: str = "武器"; break;
                case (byte)EquipmentType.Hat: str = "帽子"; break;
                case (byte)EquipmentType.Cloth: str = "衣服"; break;
                case (byte)EquipmentType.Necklace: str = "项链"; break;
                case (byte)EquipmentType.Belt: str = "腰带"; break;
                case (byte)EquipmentType.Shoes: str = "鞋子"; break;
                case (byte)EquipmentType.Magic: str = "法宝"; break;
                case (byte)EquipmentType.Ring: str = "戒指"; break;
            }
        }

        return str;
    }

    /// <summary>
    /// Uses the same language rule as EquipmentTypeToString and also covers Boldness. Unknown codes
    /// give an empty string.
    /// </summary>
    string AtrributeTypeToString(byte tempType, bool? forceEnglish = null)
    {
        string str = "";
        if (forceEnglish ?? PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (tempType)
            {
                case (byte)AtrributeType.Mana: str = "Mana"; break;
                case (byte)AtrributeType.HP: str = "HP"; break;
                case (byte)AtrributeType.MP: str = "MP"; break;
                case (byte)AtrributeType.Attack: str = "Attack"; break;
                case (byte)AtrributeType.Defense: str = "Defense"; break;
                case (byte)AtrributeType.Speed: str = "Speed"; break;
                case (byte)AtrributeType.Boldness: str = "Boldness"; break;
            }
        }
        else
        {
            switch (tempType)
            {
                case (byte)AtrributeType.Mana: str = "灵力"; break;
                case (byte)AtrributeType.HP: str = "血气"; break;
                case (byte)AtrributeType.MP: str = "真气"; break;
                case (byte)AtrributeType.Attack: str = "攻击"; break;
                case (byte)AtrributeType.Defense: str = "防御"; break;
                case (byte)AtrributeType.Speed: str = "速度"; break;
                case (byte)AtrributeType.Boldness: str = "气魄"; break;
            }
        }

        return str;
    }

    /// <summary>
    /// Reads the field matching an attribute code, including Boldness from qipo. Unknown codes
    /// return 0.
    /// </summary>
    short GetItemValue(EquipmentInfo info, byte atrribute)
    {
        switch (atrribute)
        {
            case (byte)AtrributeType.Mana:
                return info.mana;
            case (byte)AtrributeType.HP:
                return info.hp;
            case (byte)AtrributeType.MP:
                return info.mp;
            case (byte)AtrributeType.Attack:
                return info.attack;
            case (byte)AtrributeType.Defense:
                return info.defence;
            case (byte)AtrributeType.Speed:
                return info.speed;
            case (byte)AtrributeType.Boldness:
                return info.qipo;
        }
        return 0;
    }

    void SetItemValue(EquipmentInfo info, byte atrribute, short v)
    {
        switch (atrribute)
        {
            case (byte)AtrributeType.Mana:
                info.mana = v;
                break;
            case (byte)AtrributeType.HP:
                info.hp = v;
                break;
            case (byte)AtrributeType.MP:
                info.mp = v;
                break;
            case (byte)AtrributeType.Attack:
                info.attack = v;
                break;
            case (byte)AtrributeType.Defense:
                info.defence = v;
                break;
            case (byte)AtrributeType.Speed:
                info.speed = v;
                break;
            case (byte)AtrributeType.Boldness:
                info.qipo = v;
                break;
        }
    }

    /// <summary>
    /// Joins each preview attribute name and value in preview order, ending with a space. The
    /// confirmation prompt speaks this text.
    /// </summary>
    string GetAtrribute2Dec()
    {
        string out1 = "";
        for (int i = 0; i < newPropertyKey.Count; i++)
        {
            byte key = newPropertyKey[i];
            out1 += AtrributeTypeToString(key) + " " + newPropertyValue[key] + " ";
        }

        return out1;
    }

    /// <summary>
    /// 获得本命副属性
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>

    byte GetEquipMainAtrri(short id)
    {
        // Adds one to the RecastData result for this id and narrows it to a byte. This is the
        // value compared with the AtrributeType codes to find the main attribute.
        int temp = RecastData.GetInstance.GeNature(id) + 1;
        return (byte)temp;
    }

    public override void AddComponentTts()
    {
        int refElementId;
        int tempIndex = 0;
        int mainMenuId1 = 0;
        int ChangeItemId = 0;
        Atrribute2PId = 0;

        // Builds the top voice menu from equipToggleList and equipViewport. Selecting an entry
        // runs the same path as clicking its toggle.
        refElementId = CreateMainDynamicElement("装备", "Equipment", delegate (DGCallbackParams param)
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                EquipmentInfo info = Global.GetInstance.Fairyland.FindEquipByType((byte)(param.Index + 1));
                string text = $"{EquipData.GetInstance.GetEquipName(info.id)}、{EquipData.GetInstance.GetEquipLv(info.id)}级 {EquipmentTypeToString(info.type, false)},点击选择需要转化的副属性";
                string english = $"{EquipData.GetInstance.GetEquipName(info.id)}, Level {EquipData.GetInstance.GetEquipLv(info.id)} {EquipmentTypeToString(info.type, true)}. Click to select secondary attribute to convert.";
                PlayTextSound(text, english);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Turning the toggle on first keeps the visible selection in step with the voice
                // selection.
                equipToggleList[param.Index].isOn = true;
                OnEquipToggleClick(equipToggleList[param.Index]);

                // The voice menu moves to the attribute menu only when the item has convertible
                // attributes. mainMenuId1 is read when the callback runs, so it already holds the
                // id assigned below.
                if (propertyKeys.Count != 0)
                {
                    JumpToLayer(mainMenuId1, 0, ScreenArea.Screen_PartI);
                }
            }
        }, equipToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, equipViewport, 0, "角色拥有的所有装备", "All equipment owned by the character");

        tempIndex = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);

        // The attribute menu mirrors atrributeViewport and is indexed by propertyKeys, the same
        // list that drives the visible rows.
        mainMenuId1 = CreateDynamicElement(tempIndex, "装备属性", "Equipment Attributes", delegate (DGCallbackParams param)
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // 单条执行说话动作
                byte key = propertyKeys[param.Index];
                string msg = AtrributeTypeToString(key, false) + propertyValue[key] + "点击转化";
                string english = AtrributeTypeToString(key, true) + " " + propertyValue[key] + ", click to convert.";
                PlayTextSound(msg, english);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // 执行功能动作
                byte key = propertyKeys[param.Index];
                nowAtrribute = key;
                changeItems = new List<byte>(propertyKeys);
                changeViewport.ClearAll();
                changeViewport.Init(changePropertys.Count, 0);
                // ChangeItemId is a captured local that is assigned just below. The callback runs
                // later, so it jumps to the target menu that is actually created.
                JumpToLayer(ChangeItemId, 0, ScreenArea.Screen_PartI);
            }
        }, propertyKeys, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, atrributeViewport, 0, "装备属性", "Equipment Attributes");

        tempIndex = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);

        // The target menu mirrors changeViewport and is indexed by changePropertys. Selecting an
        // entry triggers the same request as tapping a target row.
        ChangeItemId = CreateDynamicElement(tempIndex, "转化属性", "Convert Attribute", delegate (DGCallbackParams param)
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                var tempFatherTrans = transform.Find("Bg/Chose/Viewport/Content");

                // 单条执行说话动作
                string msg = AtrributeTypeToString(changePropertys[param.Index], false);
                string english = AtrributeTypeToString(changePropertys[param.Index], true);
                PlayTextSound($"转化为{msg}", $"Convert to {english}");
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // 执行功能动作
                targetAtrribute = changePropertys[param.Index];
                OnChangeItemClick();
            }
        }, changePropertys, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, changeViewport, 0, "转化目标属性", "Target attribute for conversion");

        // The id is kept in a field because OnGetZhuanHunBack jumps to this confirmation layer
        // from outside the method.
        Atrribute2PId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);

        CreateMenuElement(
            parentMenuId: Atrribute2PId,
            text: "",
            entext: "",
            type: GesturesActionType.AT_CALLBACKTEXT,
            callBack: delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // The spoken text reads the preview built by ChangeAttribute and asks for an
                    // upward swipe to confirm.
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                    $"Attributes after Soul Turn: {GetAtrribute2Dec()}. Swipe up to confirm." :
                    $"转魂后属性为:{GetAtrribute2Dec()},上滑确认";
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // The confirming gesture goes through the same checks and password prompt as
                    // the Save button.
                    OnChangeAttribute();
                }
            },
            area: ScreenArea.Screen_PartI,
            UIObject: atrributeViewport2.transform
            );

        // The voice menu starts on the equipment list.
        JumpToLayer(refElementId, 0, ScreenArea.Screen_PartI);
    }
}

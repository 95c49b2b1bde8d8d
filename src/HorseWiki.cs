/*
 * Shows a mount handbook: a scrolling list of eight fixed mount ids, and a detail panel with the
 * chosen mount's model, name, stats and up to eight skill icons. Init wires the close button, a
 * hover handler for each skill slot, and the virtualized list, whose rows call OnTitleItemClick
 * when clicked. That click sets curId and refills nowSkillIdList. ShowSkillDec and every spoken
 * detail entry read those two fields later, so they describe whichever mount was opened last.
 * AddComponentTts builds a gesture-driven spoken menu with a list layer of mounts and a detail
 * layer of name, stats and skills, where a down action on any detail returns to the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 坐骑介绍
/// </summary>


public class HorseWiki : GameBase
{
    /// <summary>
    /// Mount ids in display order; a list row's data index is an index into this list, not the id
    /// itself.
    /// </summary>
    List<byte> horseList = new List<byte>();

    /// <summary>
    /// Id of the mount last opened by OnTitleItemClick; it stays 0 until then, and the spoken
    /// detail entries read it each time they speak.
    /// </summary>
    private byte curId;


    /// <summary>
    /// Skill ids of the current mount, one per slot in order. It is cleared and refilled in place
    /// rather than replaced, because AddComponentTts hands this same instance to the spoken skill
    /// list.
    /// </summary>
    List<int> nowSkillIdList = new List<int>();


    public override void Init()
    {

        //关闭按钮
        transform.Find("Wiki/CloseBtn").GetComponent<Button>().onClick.AddListener(() => 
        {
            // Closing removes the whole layer; the spoken list's down action does the same.
            Destroy(gameObject);
        });

        //技能描述
        Transform contentParent = transform.Find("Wiki/Info/skillPanel");

        for (int i = 0; i < contentParent.childCount; i++)
        {
            // The loop variable is copied because a C# for-loop variable is shared by all
            // iterations, so capturing i directly would make every handler see childCount.
            int index = i;
            // Hovering a slot's first child shows that slot's skill description; the slot's
            // position is the index into nowSkillIdList, so slot 0 describes the first skill.
            contentParent.GetChild(i).GetChild(0).GetComponent<EXUI>().onPointerEnter.AddListener(() =>
            {
                ShowSkillDec(index);
            });

        }

        //初始化显示
        UIWarpContent petListWarp = transform.Find("Wiki/Petlist/Viewport").GetComponent<UIWarpContent>();
        // The list builds rows on demand and calls this for each row as it is bound to a data
        // index, so rows can be rebound while scrolling.
        petListWarp.onInitializeItem = OnInitTitleItem;

        // Fixed order of the eight mounts: the first row is id 4, the second id 2, and so on.
        horseList.AddRange(new byte[8] { 4, 2, 1, 6, 5, 3, 7, 8 });

        // The row count comes from horseList, so every id added above gets a row.
        petListWarp.Init(horseList.Count, 0);


    }


    /// <summary>
    /// Binds one list row: it loads the row's icon, puts its toggle in the list's group and routes
    /// clicks to the detail view.
    /// </summary>
    void OnInitTitleItem(GameObject go, int dataIndex)
    {
        // A local id is used so laying out rows leaves curId naming the mount shown in the detail
        // panel.
        byte rowId = horseList[dataIndex];

        Image icon = go.transform.Find("Icon").GetComponent<Image>();
        // The icon asset is named by the mount id, so id 4 loads "4" from Icon/JyHorse. The check
        // inside skips the assignment if the Image was destroyed before the load finished, which
        // Unity's null comparison reports as null.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyHorse", rowId.ToString(), (obj) =>
        {
            if (icon != null)
            {
                icon.sprite = (Sprite)obj;
            }
        });  //load图标

        // Sharing one ToggleGroup keeps only one row selected at a time.
        go.GetComponent<Toggle>().group = transform.Find("Wiki/Petlist/Viewport").GetComponent<ToggleGroup>();

        // Earlier listeners are cleared first, so a row bound more than once keeps only the
        // handler for its current index.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        // The handler captures the data index, not the id, and OnTitleItemClick maps it back
        // through horseList.
        go.GetComponent<EXUI>().onClick.AddListener(()=> OnTitleItemClick(dataIndex));
    }

    /// <summary>
    /// Fills the detail panel for the mount at a list index. It is called from row clicks and from
    /// the spoken list's function gesture, both passing an index into horseList.
    /// </summary>
    void OnTitleItemClick(int dataIndex)
    {
        // Set first because the model load, the labels, the skill list and the later spoken
        // details all key off curId.
        curId = horseList[dataIndex];


        UICamera icon = transform.Find("Wiki/Info/Model/petIcon").GetComponent<UICamera>();

        // The model prefab name comes from the mount's data, not its id. The callback places the
        // model on the preview camera and can arrive after the rest of the panel is filled.
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", HorseData.GetInstance.GetModel(curId).ToString(), (obj) =>
        {
            icon.SetRole(obj as GameObject, -100);
        });
        // Assigned with = so each click replaces the previous drag handler instead of stacking
        // another.
        icon.GetComponent<Drag>().onDrag = (delta) =>
        {
            // Role is checked because a drag can happen before the model load finishes; a
            // horizontal drag turns the model about the vertical axis, and a drag to the right
            // gives a negative rotation.
            if (icon.Role != null)
                icon.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
        };

        transform.Find("Wiki/Info/Name/Text").GetComponent<Text>().text = HorseData.GetInstance.GetName(curId);
        // The second figure is the literal 1, not a data lookup, matching the spoken entry that
        // always says growth move speed 1.
        transform.Find("Wiki/Info/Label1/MoveSpeed").GetComponent<Text>().text = HorseData.GetInstance.GetAddSpeed(curId, 1) + " / 1";

        // Stat labels show base / growth, so a base of 100 with growth 12 reads "100 / 12".
        transform.Find("Wiki/Info/Label1/Hp").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "HP") + " / " + HorseData.GetInstance.GetAttributeGrow(curId, "HP");

        transform.Find("Wiki/Info/Label1/Mp").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "MP") + " / " + HorseData.GetInstance.GetAttributeGrow(curId, "MP");

        // This label, named Mana, shows the "Hurt" attribute; its spoken entry also calls it Mana.
        transform.Find("Wiki/Info/Label1/Mana").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "Hurt") + " / " + HorseData.GetInstance.GetAttributeGrow(curId, "Hurt");

        transform.Find("Wiki/Info/Label1/Speed").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "Speed") + " / " + HorseData.GetInstance.GetAttributeGrow(curId, "Speed");

        // The five element enhancement labels show only the base value, with no growth figure.
        transform.Find("Wiki/Info/Label1/Jin").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "JingPower");
        transform.Find("Wiki/Info/Label1/Mu").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "MuPower");
        transform.Find("Wiki/Info/Label1/Shui").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "ShuiPower");
        transform.Find("Wiki/Info/Label1/Huo").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "HuoPower");
        transform.Find("Wiki/Info/Label1/Tu").GetComponent<Text>().text = HorseData.GetInstance.GetAttribute(curId, "TuPower");

        //技能

        nowSkillIdList.Clear();
        // For id 0 the list stays empty and every slot below is hidden; otherwise all eight skill
        // ids are added in slot order.
        if(curId > 0)
        {
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID1(curId));
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID2(curId));
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID3(curId));
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID4(curId));
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID5(curId));
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID6(curId));
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID7(curId));
            nowSkillIdList.Add(HorseData.GetInstance.GetSkillID8(curId));

        }

        // Slot i shows the skill at nowSkillIdList[i]; with eight skills, a panel of ten children
        // would hide slots 8 and 9.
        Transform contentParent = transform.Find("Wiki/Info/skillPanel");
   

        for (int i = 0; i < contentParent.childCount; i++)
        {
            // Declared inside the loop so each load callback below captures its own slot's
            // background.
            GameObject skillBg = contentParent.GetChild(i).Find("bg").gameObject;

            if(i<nowSkillIdList.Count)
            {
                skillBg.SetActive(true);

                // The icon is looked up through the skill's icon id from the skill table, not
                // through the skill id itself.
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyHorseSkill", HorseSkilldata.GetInstance.GetSkillIcon(nowSkillIdList[i]).ToString(), (obj) =>
                {
                    if (skillBg != null)
                    {
                        skillBg.GetComponent<Image>().sprite = obj as Sprite;
                    }
                });
            }
            else
            {
                skillBg.SetActive(false);
            }
        }


    }

    /// <summary>
    /// Shows the name and description of the skill in slot idx through the shared Detail popup;
    /// slot hover and the spoken skill list both call it.
    /// </summary>
    public void ShowSkillDec(int idx)
    {

        // An index past the end of the list, which includes any index before a mount is opened,
        // hides the shared detail popup and speaks an empty-skill message instead.
        if (nowSkillIdList.Count <= idx)
        {
            GameEnvironment.GetInstance.transform.Find("Message/Detail").gameObject.SetActive(false);

            PlatformAdaptManage.GetInstance.PlayTextSound("技能为空", "Skill is empty");
            return;
        }

        // Slot objects must be named skill1, skill2 and so on, since idx 0 builds the path for
        // skill1.
        string target = "Wiki/Info/skillPanel/skill" + (idx + 1) + "/bg";

        string dec;

        if(PlatformAdaptManage.GetInstance.UseEnglish)
        {

            // For idx 0 this gives "Talent Skill 1", followed by the skill name and its
            // description on separate lines.
            dec = string.Format("Talent Skill {0}\n{1}\n{2}", idx + 1, HorseSkilldata.GetInstance.GetName(nowSkillIdList[idx]), HorseSkilldata.GetInstance.GetSkillDec(nowSkillIdList[idx]));

        }
        else
        {
            dec = string.Format("天赋技能{0}\n{1}\n{2}", idx + 1, HorseSkilldata.GetInstance.GetName(nowSkillIdList[idx]), HorseSkilldata.GetInstance.GetSkillDec(nowSkillIdList[idx]));
        }

  
        // The popup is anchored to the slot's background element.
        Detail(transform.Find(target).GetComponent<EXUI>(), dec, "none");

    }



    #region 无障碍

    /// <summary>
    /// Id of the spoken detail layer. List callbacks read it only when they run, so creating it
    /// after the list element still works.
    /// </summary>
    int part1DetailMenuId;

    /// <summary>
    /// Id of the spoken mount list layer, which every detail entry's down action returns to.
    /// </summary>
    int petListMenuId;


    /// <summary>
    /// Builds the spoken menu. It expects horseList to be filled by Init, since the list element is
    /// given that list and indexes it directly.
    /// </summary>
    public override void AddComponentTts()
    {

        // Sound text speaks the mount name at the focused index, the down action closes the layer,
        // and the function gesture opens that mount's details and moves focus to the detail
        // layer's first entry.
        petListMenuId = CreateMainDynamicElement("坐骑图鉴", "Mount Handbook", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {

                PlatformAdaptManage.GetInstance.PlayTextSound(HorseData.GetInstance.GetName(horseList[param.Index]), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {

                // Stopping speech is delayed 0.1 seconds through AnimationMethod rather than
                // through this object, which is destroyed on the next line.
                AnimationMethod.GetInstance.DoInTime(() => {

                    PlatformAdaptManage.GetInstance.StopTextSoundPlay();

                }, 0.1f);  //延迟执行


                Destroy(gameObject);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                OnTitleItemClick(param.Index);
                // OnTitleItemClick runs first so curId is set before any detail entry is spoken.
                JumpToLayer(part1DetailMenuId, 0, ScreenArea.Screen_PartI);

            }
        }, horseList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,
       UIObject: transform.Find("Wiki/Petlist/Viewport").GetComponent<UIWarpContent>());



        // Container layer for the detail entries; its own text is empty, and the entries added
        // below supply the spoken content in the order they are created.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
      (ref GesturesCb cb) => {

          // Each detail entry builds its text when asked, so it reads the current curId rather
          // than the mount at creation time.
          if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
          {
              if (PlatformAdaptManage.GetInstance.UseEnglish)
              {
                  cb.SoundString = "Mount Name: " + HorseData.GetInstance.GetName(curId);
              }
              else
              {
                  cb.SoundString = "坐骑名称：" + HorseData.GetInstance.GetName(curId);
              }
       
             
          }
          else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
          {

              // Returns to the mount list at the position it last spoke, not at the top.
              JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
          }
      }, ScreenArea.Screen_PartI, null,transform.Find("Wiki/Info/Name/Text").GetComponent<Text>());



        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // Matches the label, which shows the literal growth value 1.
                    cb.SoundString = "Base Move Speed " + HorseData.GetInstance.GetAddSpeed(curId, 1) + ", Growth Move Speed 1";
                }
                else
                {
                    cb.SoundString = "基础移动速度" + HorseData.GetInstance.GetAddSpeed(curId, 1) + "，成长移动速度1";
                }


               
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/MoveSpeed").GetComponent<Text>(),
        DetailText: "成长移动速度表示每次提升星级增加的移动速度", EnDetailText: "Growth Move Speed indicates the move speed increased per star level upgrade");

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // A base of 100 with growth 12 is spoken as "Base HP 100, Growth HP 12".
                    cb.SoundString = "Base HP " + HorseData.GetInstance.GetAttribute(curId, "HP") + ", Growth HP " + HorseData.GetInstance.GetAttributeGrow(curId, "HP");
                }
                else
                {
                    cb.SoundString = "基础血气" + HorseData.GetInstance.GetAttribute(curId, "HP") + "，成长血气" + HorseData.GetInstance.GetAttributeGrow(curId, "HP");
                }

             
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Hp").GetComponent<Text>(),
        DetailText: "成长血气表示每次提升等级增加的血气", EnDetailText: "Growth HP indicates the HP increased per level upgrade");

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Base MP " + HorseData.GetInstance.GetAttribute(curId, "MP") + ", Growth MP " + HorseData.GetInstance.GetAttributeGrow(curId, "MP");
                }
                else
                {
                    cb.SoundString = "基础真气" + HorseData.GetInstance.GetAttribute(curId, "MP") + "，成长真气" + HorseData.GetInstance.GetAttributeGrow(curId, "MP");
                }

            
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Mp").GetComponent<Text>(),
        DetailText: "成长真气表示每次提升等级增加的真气", EnDetailText: "Growth MP indicates the MP increased per level upgrade");

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // Speaks the "Hurt" attribute under the name Mana, matching the Mana label.
                    cb.SoundString = "Base Mana " + HorseData.GetInstance.GetAttribute(curId, "Hurt") + ", Growth Mana " + HorseData.GetInstance.GetAttributeGrow(curId, "Hurt");
                }
                else
                {
                    cb.SoundString = "基础灵力" + HorseData.GetInstance.GetAttribute(curId, "Hurt") + "，成长灵力" + HorseData.GetInstance.GetAttributeGrow(curId, "Hurt");
                }

      
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Mana").GetComponent<Text>(),
        DetailText: "成长灵力表示每次提升等级增加的灵力", EnDetailText: "Growth Mana indicates the Mana increased per level upgrade");


        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Base Speed " + HorseData.GetInstance.GetAttribute(curId, "Speed") + ", Growth Speed " + HorseData.GetInstance.GetAttributeGrow(curId, "Speed");
                }
                else
                {
                    cb.SoundString = "基础速度" + HorseData.GetInstance.GetAttribute(curId, "Speed") + "，成长速度" + HorseData.GetInstance.GetAttributeGrow(curId, "Speed");
                }

               
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Speed").GetComponent<Text>(),
        DetailText: "成长速度表示每次提升等级增加的速度", EnDetailText: "Growth Speed indicates the Speed increased per level upgrade");

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // Element entries speak only the base value, like their labels.
                    cb.SoundString = "Metal Enhancement " + HorseData.GetInstance.GetAttribute(curId, "JingPower");
                }
                else
                {
                    cb.SoundString = "金系强化" + HorseData.GetInstance.GetAttribute(curId, "JingPower");
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Jin").GetComponent<Text>());


        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Wood Enhancement " + HorseData.GetInstance.GetAttribute(curId, "MuPower");
                }
                else
                {
                    cb.SoundString = "木系强化" + HorseData.GetInstance.GetAttribute(curId, "MuPower");
                }

          
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Mu").GetComponent<Text>());

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Water Enhancement " + HorseData.GetInstance.GetAttribute(curId, "ShuiPower");
                }
                else
                {
                    cb.SoundString = "水系强化" + HorseData.GetInstance.GetAttribute(curId, "ShuiPower");
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Shui").GetComponent<Text>());

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Fire Enhancement " + HorseData.GetInstance.GetAttribute(curId, "HuoPower");
                }
                else
                {
                    cb.SoundString = "火系强化" + HorseData.GetInstance.GetAttribute(curId, "HuoPower");
                }

             
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Huo").GetComponent<Text>());

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
        (ref GesturesCb cb) => {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Earth Enhancement " + HorseData.GetInstance.GetAttribute(curId, "TuPower");
                }
                else
                {
                    cb.SoundString = "土系强化" + HorseData.GetInstance.GetAttribute(curId, "TuPower");
                }

              
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Tu").GetComponent<Text>());


      

        // The spoken skill list uses the same nowSkillIdList instance, so its length follows the
        // last opened mount; speaking an item calls ShowSkillDec, which opens the popup for that
        // slot.
        CreateDynamicElement(part1DetailMenuId, "", "", param => {

            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                ShowSkillDec(param.Index);
            }
        }, nowSkillIdList,ScreenArea.Screen_PartI,GesturesActionType.AT_CALLBACKTEXT,(ref GesturesCb cb)=> {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // After a mount is opened this reports 8 items; before any mount is opened it
                    // reports 0.
                    cb.SoundString = "Skill list, total " + nowSkillIdList.Count + " items";
                }
                else
                {
                    cb.SoundString = "技能列表，共" + nowSkillIdList.Count + "项";
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, UIObject: transform.Find("Wiki/Info/skillPanel"));


 

        // Focus starts on the first mount in the list.
        JumpToLayer(petListMenuId, 0, ScreenArea.Screen_PartI);

    }

    #endregion
}

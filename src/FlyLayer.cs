/*
 * Builds the teleport panel: seventeen buttons under Bg/BtnBg that fly to a map, go home, or enter
 * or leave the cross-server zone. Init labels each button in the active language and binds its
 * click handler by position. AddComponentTts groups the same buttons, by index, into a spoken menu
 * with city, contested-land and faction-station groups, and attaches verse lines to the group
 * entries and hover events. Every map, cross-server and fly request first passes CheckFly, and
 * OnflyBtn adds one more map check before it stops movement and sends the fly request; the home
 * button goes straight to its handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyLayer : GameBase
{
    /// <summary>
    /// Assigned through serialization, unlike the fly buttons, which are found by path.
    /// </summary>
    [SerializeField]
    Button closeBtn;

    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Navigation");
    }

    public override void Init()
    {        
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        OnInitBtn();
    }    

    /// <summary>
    /// Walks FlyBtn (0) to FlyBtn (16). Child i maps to id i + 1, which both name lookups and the
    /// default click handler use.
    /// </summary>
    void OnInitBtn()
    {
        for (int i = 0; i <= 16; i++)
        {
            var btn = transform.Find(string.Format("Bg/BtnBg/FlyBtn ({0})", i));
            // mapId is declared inside the loop, so each click lambda captures its own copy; for
            // example, FlyBtn (5) flies to map id 6.
            int mapId = i + 1;
           string mapName= GetMapName(mapId);

            // The same string serves as the visible label and the EXUI tts text, so speech matches
            // what is shown.
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                string str = GetEnMapName(mapId);
                btn.GetComponent<EXUI>().tts = str;
                btn.Find(string.Format("Text")).GetComponent<Text>().text = str;
            }
            else
            {
                btn.GetComponent<EXUI>().tts = mapName;
                btn.Find(string.Format("Text")).GetComponent<Text>().text = mapName;
            }
           
            // Child 15 (id 16) flies nowhere: it calls the home button handler and closes this
            // panel.
            if (i == 15)
            {
                btn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    MyWorldLayer.GetInstance.OnHomeBtn(false);
                    Destroy(gameObject);
                });
            }
            else if (i == 16)
            {
                // The enter or leave handler is chosen once, from IsCrossServer at setup, matching
                // the label chosen above. Both still pass CheckFly at click time.
                if (Global.GetInstance.Fairyland.IsCrossServer)
                {
                    btn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        if (!CheckFly())
                        {
                            return;
                        }
                        CrossZoneEnc.LeaveCrossZone();
                    });

                }
                else
                {
                    btn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        if (!CheckFly())
                        {
                            return;
                        }
                        CrossZoneEnc.EnterCrossZone();
                    });
                }
            }
            else
            {
                btn.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnflyBtn(mapId);
                });
            }
        }
    }

    /// <summary>
    /// Shared guard for the map, fly and cross-server actions. It refuses while following a team or
    /// during battle and shows a message in both languages.
    /// </summary>
    bool CheckFly()
    {
        if (Global.GetInstance.Fairyland.IsFollowTeam)
        {
            Msg("请先暂离或离开队伍", "Please leave the team temporarily or permanently first");
            return false;
        }

        if (GameEnvironment.GetInstance.isInBattle)
        {
            Msg("战斗中不能传送", "Cannot teleport during battle");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Chinese labels keyed by the ids OnInitBtn produces. Ids 16 and 17 depend on current state,
    /// and ids outside 1 to 17 return an empty string.
    /// </summary>
    string GetMapName(int id)
    {
        switch (id)
        {
            case 1:
                return "返回门派";
            case 2:
                return "无暇城东";
            case 3:
                return "无暇城南";
            case 4:
                return "无暇城西";
            case 5:
                return "无暇城北";
            case 6:
                return "望月岛";
            case 7:
                return "烈焰谷";
            case 8:
                return "惊鸿岭";
            case 9:
                return "落雪冰原";
            case 10:
                return "玉虚山";
            case 11:
                return "月华林";
            case 12:
                return "潮音湖";
            case 13:
                return "火云山";
            case 14:
                return "无尘洞";
            case 15:
                return "演武场";
            case 16:
                // The home label switches on CurMapId being 255 at the time of the call.
                if (Global.GetInstance.Fairyland.CurMapId == 255)
                {
                    return "离开家园";
                }
                else
                {
                    return "我的家园";
                }
            case 17:
                if (Global.GetInstance.Fairyland.IsCrossServer)
                {
                    return "原服";
                }
                else
                {
                    return "跨服";
                }
        }
        return "";
    }

    /// <summary>
    /// English labels for the same ids. Ids 6 to 9 read MapData 10 down to 7, and ids 10 to 14 read
    /// MapData 1 to 5, the same pairs AddComponentTts uses for its entries.
    /// </summary>
    string GetEnMapName(int id)
    {
        switch (id)
        {
            case 1:
                return "Return to Faction";
            case 2:
                return MapData.GetInstance.GetMapName(6) + " East";
            case 3:
                return MapData.GetInstance.GetMapName(6) + " South";
            case 4:
                return MapData.GetInstance.GetMapName(6) + " West";
            case 5:
                return MapData.GetInstance.GetMapName(6) + " North";
            case 6:
                return MapData.GetInstance.GetMapName(10);
            case 7:
                return MapData.GetInstance.GetMapName(9);
            case 8:
                return MapData.GetInstance.GetMapName(8);
            case 9:
                return MapData.GetInstance.GetMapName(7);
            case 10:
                return MapData.GetInstance.GetMapName(1);
            case 11:
                return MapData.GetInstance.GetMapName(2);
            case 12:
                return MapData.GetInstance.GetMapName(3);
            case 13:
                return MapData.GetInstance.GetMapName(4);
            case 14:
                return MapData.GetInstance.GetMapName(5);
            case 15:
                return "Arena";
            case 16:
                if (Global.GetInstance.Fairyland.CurMapId == 255)
                {
                    return "Leave Home";
                }
                else
                {
                    return "My Home";
                }
            case 17:
                if (Global.GetInstance.Fairyland.IsCrossServer)
                {
                    return "Original Server";
                }
                else
                {
                    return "Cross Server";
                }
        }
        return "";
    }

    /// <summary>
    /// The guards run before auto movement is stopped and the trace target is cleared, so a
    /// rejected click leaves both untouched. CurMapId 254 also refuses, with the instance message.
    /// </summary>
    public void OnflyBtn(int mapId)
    {        
        if (!CheckFly())
        {
            return;
        }

        if (Global.GetInstance.Fairyland.CurMapId == 254)
        {
            Msg("副本中不能传送", "Cannot teleport inside a instance");
            return;
        }

        RoleController.GetInstance.StopAutomove();
        Global.GetInstance.Fairyland.TraceNpcData = null;
        MapEnc.GoFly(mapId);
    }

    /// <summary>
    /// Ten verse lines, parallel to entici by index: 0 is the city group, 1 to 4 the contested-land
    /// maps, and 5 to 9 the faction-station maps.
    /// </summary>
    private string[] tici = new string[] {
        "琼楼玉阙接云巅，万客熙攘市井连。剑影笙歌喧昼夜，星移物换度流年。千般奇遇藏坊肆，一曲红尘汇百川。莫问仙途何处尽，此心长向皓天悬。",
        "暗河浮月碎琉璃，幽畔狐灯引梦迷。忽有霜风卷狼影，滩头金焰灼天低。",
        "火凝猎猎风熔铁，陨路斑斑烬化星。忽卷阳炎千仞舞，焚梦一痕照骨青。",
        "瘴锁千峰虎啸沉，枯藤缠月蛇影深。忽闻裂空一声唳，惊鸿掠处堕魔心。",
        "听雪回廊风止处，千寻湖上骨灯浮。忽向霜径深寒转，一铲碎琼惊鬼窟。",
        "天风卷刃裂苍穹，罡气凝星贯白虹。卧听松涛催剑意，玄冰照影万山空。",
        "青藤锁月灵狐泣，鬼火焚天百草低。赞歌骤起惊栖羽，万笛舞风心火糜。",
        "北潭凝碧水，珠玉漾清辉。飞花医骨肉，细雨唤春归。月落魂重塑，潮生枯木葳。长生何处觅？笑指暮云霏。",
        "南岭熔金石，扇摇赤焰腾。流星焚八荒，真火裂千层。踏隐身如电，红莲净业憎。劝君休近此，恐作烬中灯。",
        "地窟通幽冥，长鞭缚鬼神。石裂封妖魄，沙飞掩月痕。乾坤双卦定，日月一鞭分。任尔雷霆怒，我自守山根。"
        };

    /// <summary>
    /// English lines at the same indexes as tici. Both arrays have to keep the same length and
    /// order, because the hover handler picks one or the other with the same idx.
    /// </summary>
    private string[] entici = new string[]
    {
        "Jade towers touch the clouds, crowds fill the market. Songs and swords echo day and night, stars shift as years pass. Thousand wonders hidden in shops, a song of red dust gathers hundred rivers. Ask not where the immortal path ends, this heart hangs towards the bright sky.",
        "Moon fragments on dark river like broken glaze, fox lanterns by the dim bank confuse dreams. Suddenly frost wind rolls wolf shadows, golden flames on the beach burn the sky low.",
        "Fire condenses in wind melting iron, meteor path spots turn to ash and stars. Suddenly rolling sun flames dance high, burning dreams leave a mark on green bones.",
        "Miasma locks thousand peaks where tigers roar deep, withered vines entangle the moon and snake shadows. Suddenly a cry cracks the sky, a startled goose flies where the demon heart falls.",
        "Listening to snow where the wind stops at the corridor, bone lamps float on the thousand-fathom lake. Suddenly turning to the deep cold frost path, a shovel of broken jade startles the ghost cave.",
        "Sky wind rolls blades cracking the firmament, astral energy condenses stars piercing the white rainbow. Lying down listening to pines urging sword intent, black ice reflects shadows in the empty mountains.",
        "Green vines lock the moon and spirit fox weeps, ghost fires burn the sky and grass bows low. Hymns suddenly rise startling roosting feathers, ten thousand flutes dance with wind and heart fire decays.",
        "Northern pool condenses emerald water, pearls ripple clear light. Flying flowers heal flesh and bone, fine rain calls spring back. Moon sets and soul reshapes, tide rises and withered wood flourishes. Where to seek immortality? Laughing and pointing at the evening clouds.",
        "Southern ridge melts gold and stone, fan waves red flames rising. Meteors burn the eight wildernesses, true fire splits thousand layers. Stepping invisible like electricity, red lotus cleanses karma hate. Advise you not to come near, fear becoming a lamp in the ashes.",
        "Cave leads to the netherworld, long whip binds ghosts and gods. Stone cracks sealing demon souls, sand flies covering moon traces. Heaven and earth settled by double trigrams, sun and moon divided by one whip. Let your thunder rage, I guard the mountain root myself."
    };

    public override void AddComponentTts()
    {
        // btns[k] is used as FlyBtn (k), so the child order under Bg/BtnBg has to match the names
        // OnInitBtn looks up; for example, btns[15] is the home button.
        var btns = transform.Find("Bg/BtnBg").GetComponentsInChildren<Button>();

        CreateMainMenuElement("返回门派", "Return to Faction", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[0]);

        // Group entries carry no button; the ids they return are the parents for the entries
        // below. The city group also carries verse 0 in both languages.
        int part2 = CreateMainMenuElement(MapData.GetInstance.GetMapName(6), "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, 0, tici[0], entici[0]);
        int part3 = CreateMainMenuElement("争夺之地", "Contested Land", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null);
        int part4 = CreateMainMenuElement("门派驻地", "Faction Station", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null); 
        // The home and cross-server labels are computed once, when the menu is built, just like
        // their click handlers in OnInitBtn.
        CreateMainMenuElement(GetMapName(16), GetEnMapName(16), GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[15]);
        CreateMainMenuElement(GetMapName(17), GetEnMapName(17), GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[16]);

        // City group: the four quarters from btns[1] to btns[4], plus the arena at btns[14].
        CreateMenuElement(part2, "城东", "East", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[1]);
        CreateMenuElement(part2, "城南", "South", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[2]);
        CreateMenuElement(part2, "城西", "West", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[3]);
        CreateMenuElement(part2, "城北", "North", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[4]);             
        CreateMenuElement(part2, "演武场", "Arena", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[14]);

        string mapName = MapData.GetInstance.GetMapName(10);
        // The contested-land group pairs btns[5] to btns[8] with MapData 10 down to 7 and verses 1
        // to 4. The English label is empty, as in the faction-station group below.
        CreateMenuElement(part3, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[5], 0, tici[1], entici[1]);
        mapName = MapData.GetInstance.GetMapName(9);
        CreateMenuElement(part3, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[6], 0, tici[2], entici[2]);
        mapName = MapData.GetInstance.GetMapName(8);
        CreateMenuElement(part3, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[7], 0, tici[3], entici[3]);
        mapName = MapData.GetInstance.GetMapName(7);
        CreateMenuElement(part3, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[8], 0, tici[4], entici[4]);

        mapName = MapData.GetInstance.GetMapName(1);
        // The faction-station group pairs btns[9] to btns[13] with MapData 1 to 5 and verses 5 to
        // 9.
        CreateMenuElement(part4, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[9], 0, tici[5], entici[5]);
        mapName = MapData.GetInstance.GetMapName(2);
        CreateMenuElement(part4, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[10], 0, tici[6], entici[6]);
        mapName = MapData.GetInstance.GetMapName(3);
        CreateMenuElement(part4, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[11], 0, tici[7], entici[7]);
        mapName = MapData.GetInstance.GetMapName(4);
        CreateMenuElement(part4, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[12], 0, tici[8], entici[8]);
        mapName = MapData.GetInstance.GetMapName(5);
        CreateMenuElement(part4, mapName, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btns[13], 0, tici[9], entici[9]);

        // Starts navigation at the first top-level entry.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);

        // Hovering FlyBtn (1) to FlyBtn (13) shows its verse. Children 1 to 4 share verse 0, and
        // later ones use i - 4; for example, child 5 gives 1 and child 13 gives 9.
        for (int i = 1; i <= 13; i++)
        {
            int idx;
            EXUI exui = transform.Find(string.Format("Bg/BtnBg/FlyBtn ({0})", i)).GetComponent<EXUI>();
            if (i < 5)
            {
                idx = 0;
            }
            else
            {
                idx = i - 4;
            }
            // Clearing first means that rebuilding the menu leaves one hover handler per button.
            // exui and idx are per-iteration locals, so each lambda keeps its own.
            exui.onPointerEnter.RemoveAllListeners();
            exui.onPointerEnter.AddListener(() =>
            {
                Detail(exui, PlatformAdaptManage.GetInstance.UseEnglish ? entici[idx] : tici[idx]);
            });
        }
    }
}

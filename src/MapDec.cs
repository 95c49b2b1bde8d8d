/*
 * Handles server replies about maps, map lines, NPCs and NPC talk, turning each ActionResult into
 * changes on the shared Global.GetInstance.Fairyland state and the MyWorldLayer UI. Positions
 * arrive as integers and are scaled by 0.0001 before use. The map entry handlers finish by passing
 * the reply to SynEntityMgr.RecvConfirm. The line handlers set CurMapLine before calling
 * MapEnc.GetMapLineList, because OnGetMapLineList leaves out whichever line CurMapLine names. NPC
 * change packets are handled one at a time through a static flag and queue, and dialog and
 * path-trace work waits for a running Battle layer to end when one exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Static handlers only; its own state is just the NPC change queue and its busy flag.
/// </summary>
public class MapDec
{
    /// <summary>
    /// Moves the player into faction land. Confirm(false) runs before the map change, the reply
    /// goes to RecvConfirm afterwards, and the home button is hidden in between.
    /// </summary>
    public static void OnEnterFactionLand(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        byte bId = (byte)actionResult["MapId"];
        // Raw units are scaled and then cut to a whole number, so X 1234567 gives 123.4567 and
        // then 123; OnEnterWorldMap keeps the fraction instead.
        float fPosX = (int)(((uint)actionResult["X"]) * 0.0001f);
        float fPosY = (int)(((uint)actionResult["Y"]) * 0.0001f);

        SynEntityMgr.Confirm(false);
        Global.GetInstance.Fairyland.ChangeMapOrPos(bId, fPosX, fPosY, (short)0);
        MyWorldLayer.GetInstance.ChangeHomeBtn(false);

        SynEntityMgr.RecvConfirm(actionResult);
    }
    /// <summary>
    /// Enters the world map at the scaled position and passes the reply's NpcList along. The team
    /// list is requested from the callback given to the map change.
    /// </summary>
    public static void OnEnterWorldMap(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }

        byte bId = (byte)actionResult["MapId"];
        // No truncation here: X 1234567 becomes 123.4567.
        float fPosX = ((uint)actionResult["X"]) * 0.0001f;
        float fPosY = ((uint)actionResult["Y"]) * 0.0001f;
        Global.GetInstance.Fairyland.ChangeMapOrPos(bId, fPosX, fPosY, (short)0, () => {
            TeamEnc.GetTeamList();
        }, (ActionResult[])actionResult["NpcList"]);
        // MyWorldLayer may not exist yet, so the home button is only touched when it does.
        if (MyWorldLayer.GetInstance != null)
        {
            MyWorldLayer.GetInstance.ChangeHomeBtn(false);
        }
        SynEntityMgr.RecvConfirm(actionResult);
        //解决退出飞行岛后，界面无法操作的问题
        if (GameEnvironment.GetInstance.GetSceneLayerController<FlyLayer>("Fly") != null)
        {
            // The object at NormalLayer/Fly is only destroyed when a Fly layer controller is
            // present.
            GameObject.Destroy(GameEnvironment.GetInstance.transform.Find("NormalLayer/Fly").gameObject);
        }
    }
    /// <summary>
    /// Does the same UI and fly-layer cleanup as OnEnterWorldMap but changes no map. The reply is
    /// only confirmed, and the team list is requested directly rather than from a map-change
    /// callback.
    /// </summary>
    public static void OnReEnterWorldMap(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        if (MyWorldLayer.GetInstance != null)
        {
            MyWorldLayer.GetInstance.ChangeHomeBtn(false);
        }
        SynEntityMgr.RecvConfirm(actionResult);
        TeamEnc.GetTeamList();

        if (GameEnvironment.GetInstance.GetSceneLayerController<FlyLayer>("Fly") != null)
        {
            GameObject.Destroy(GameEnvironment.GetInstance.transform.Find("NormalLayer/Fly").gameObject);
        }
    }
    /// <summary>
    /// Stores the current line id first, then refreshes the line display and calls
    /// MapEnc.GetMapLineList. OnGetMapLineList relies on CurMapLine already being set so it can
    /// leave the current line out.
    /// </summary>
    public static void OnGetCurMapLine(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        Global.GetInstance.Fairyland.CurMapLine = (byte)actionResult["WorldLineId"];
        //切换线路
        Debug.Assert(null != MyWorldLayer.GetInstance, "MyWorldLayer.GetInstance is null");
        if (null != MyWorldLayer.GetInstance)
        {
            MyWorldLayer.GetInstance.UpdateCurMapLine();
        }
        MapEnc.GetMapLineList();
    }
    public static void OnGetMapLineList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }

        MyWorldLayer myworld = MyWorldLayer.GetInstance;
        if (null == myworld)
        {
            Debug.Assert(null != myworld, "OnGetMapLineList err  ull == myworld)");
            return;
        }

        // Cleared first so lines from an earlier reply never linger.
        myworld.mapLineList.Clear();

        ActionResult[] worldLineList = (ActionResult[])actionResult["WorldLineList"];

        //列出所有线路
        for (int i = 0; i < worldLineList.Length; i++)
        {
            byte bWorldId = (byte)worldLineList[i]["WorldId"];
            if (bWorldId != Global.GetInstance.Fairyland.CurMapLine)
            {
                myworld.mapLineList.Add(bWorldId);
            }
        }
        // Length counts the current line too, so a world with a single line skips the selector UI.
        if (worldLineList.Length > 1)
        {
            MyWorldLayer.GetInstance.CreateFenXianTts();
            myworld.UpdateMapLineList();
        }
        Global.GetInstance.Fairyland.HideAllPlayer();
    }
    /// <summary>
    /// Switches to the line the server confirms, then refreshes the list so the new current line is
    /// filtered out.
    /// </summary>
    public static void OnChangeMapLine(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        byte bWorldLineId = (byte)actionResult["WorldLine"];
        Global.GetInstance.Fairyland.CurMapLine = bWorldLineId;
        MapEnc.GetMapLineList();
    }
    /// <summary>
    /// Handles a map or position change ordered by the server, taking one of three paths. A Dir of
    /// 360 starts NPC tracing at the target. A world-type map while CurMapId is above 20 goes back
    /// through MapEnc.EnterWorldMap with fixed values. Anything else changes map and position
    /// directly, using the reply's NpcList.
    /// </summary>
    public static void OnChangeMapOrPos(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        byte mapId = (byte)actionResult["MapId"];
        // These fields are signed, unlike the X/Y of the enter handlers: PosX -5000 becomes -0.5.
        float posX = ((int)actionResult["PosX"]) * 0.0001f;
        float posY = ((int)actionResult["PosY"]) * 0.0001f;
        short dir = (short)actionResult["Dir"];

        ScreenMapType enType = (ScreenMapType)(byte)actionResult["MapType"];

        if (dir == 360)//开始找路
        {
            System.Action cb = () =>
            {
                // Builds the trace target from whole-number coordinates, e.g. map 3 at 12.7, 8.2
                // gives "[3,12,8]".
                string strPos = string.Format("[{0},{1},{2}]", mapId, (int)posX, (int)posY);
                RoleController.GetInstance.StartTraceNpc(strPos);
                return;
            };
            // During a battle the trace waits for the battle's end callbacks; otherwise it starts
            // at once.
            Battle obj = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (obj != null)
            {
                obj.AddCallbackAtEnd(cb);
            }
            else
            {
                cb();
            }
        }
        else if (enType == ScreenMapType.SMT_World && Global.GetInstance.Fairyland.CurMapId > 20)
        {
            //直接返回野外地图
            MapEnc.EnterWorldMap(6, 300.0f, 350.0f);
        }
        else
        {
            Global.GetInstance.Fairyland.ChangeMapOrPos(mapId, posX, posY, dir, null, (ActionResult[])actionResult["NpcList"]);
        }
    }
    /// <summary>
    /// Moves the role to the scaled position without a map change, with height 0.
    /// </summary>
    public static void OnChangeRolePos(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        float posX = ((int)actionResult["PosX"]) * 0.0001f;
        float posY = ((int)actionResult["PosY"]) * 0.0001f;
        short dir = (short)actionResult["Dir"];
        RoleController.GetInstance.SetRolePos(posX, 0, posY, false, false);
    }
    /// <summary>
    /// Packets that arrive while one is being applied wait here in arrival order.
    /// </summary>
    public static List<ActionResult> OnChangeNpcPacket = new List<ActionResult>();
    /// <summary>
    /// True while OnChangeNpc is applying a packet.
    /// </summary>
    public static bool IsOnChangeNpc = false;
    /// <summary>
    /// Applies NPC changes. It first registers every check entry and clears cached NPCs in the id
    /// ranges tied to those entries, then creates or removes each NPC in NpcList. A packet that
    /// arrives while another is in progress is queued. When a packet finishes, the handler takes
    /// the oldest queued packet and processes it recursively, and that call drains the next one.
    /// </summary>
    public static void OnChangeNpc(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        if(IsOnChangeNpc)
        {
            OnChangeNpcPacket.Add(actionResult);
            return;
        }
        IsOnChangeNpc = true;
        //bCheckType:临时传送，临时Npc要求：  1：国家id  101：活动id 0为正常组队
        ActionResult[] checkList = (ActionResult[])actionResult["CheckList"];
        ActionResult[] npcList = (ActionResult[])actionResult["NpcList"];
        // With no check entries the cache cleanup is skipped and only NpcList is applied.
        if (checkList.Length!=0)
        {
            for (int i = 0; i < checkList.Length; i++)
            {
                // Every entry is registered before any range cleanup runs.
                Global.GetInstance.Fairyland.AddCheckList((byte)checkList[i]["NpcType"], (ushort)checkList[i]["key"]);
            }
            
            foreach (ActionResult v in checkList)
            {
                byte bType = Convert.ToByte(v["NpcType"]);
                if (bType == 1)//国战
                {
                    RemoveMapNpc(npcList, 2000, 2081);
                }
                else if (bType > 100)//自定义活动npc范围（跨服战为101;联合对决为102）
                {
                    // Values above 100 are shifted down, e.g. 107 becomes 7 and selects ids
                    // 2501–2535; every range is inclusive at both ends.
                    bType -= 100;
                    if(bType == 7)//跨服战剩余npc由服务器发，类型在此处理
                    {
                        RemoveMapNpc(npcList, 2501, 2535);
                    }
                    else if(bType == 8)
                    {
                        RemoveMapNpc(npcList, 2536, 2570);
                    }
                    else if(bType == 9)
                    {
                        RemoveMapNpc(npcList, 2571, 2605);
                    }
                    else if(bType == 10)
                    {
                        RemoveMapNpc(npcList, 2606, 2640);
                    }
                    else
                    {
                        // Any other shifted type, such as 103, matches no range and only trips the
                        // assert.
                        Debug.Assert(false);
                    }
                }
            }
        }

        for (int i = 0; i < npcList.Length; i++)
        {
            // The id unboxes as short and is reinterpreted as ushort, so -1 would become 65535.
            ushort iNpcId = (ushort)(short)npcList[i]["NpcId"];
            // State 1 creates the NPC; every other state removes it.
            if ((byte)npcList[i]["NpcState"] == 1)
                Global.GetInstance.Fairyland.CreateNpc(iNpcId, true);
            else
                Global.GetInstance.Fairyland.RemoveNpc(iNpcId, true);
        }

        // The flag is cleared before draining so the recursive call below is not itself queued.
        IsOnChangeNpc = false;
        if(OnChangeNpcPacket.Count>0)
        {
            ActionResult result = OnChangeNpcPacket[0];
            // The head is removed before processing so each queued packet is handled once.
            OnChangeNpcPacket.Remove(result);
            OnChangeNpc(result);
        }
    }
    //从第三者离线npclist中删除npc
    private static void RemoveMapNpc(ActionResult[] npcList, int NpcIdBegin, int NpcIdEnd)
    {
        // For each cached map NPC list, first drops the packet's ids that fall in [NpcIdBegin,
        // NpcIdEnd], then calls RemoveNpc for any cached ids still in that range. Example for
        // 2501–2535: packet ids 2501 and 2510 and a cache of 2501, 2502, 2510 leave 2502, which is
        // then removed from the scene.
        GlobalHome fairyland = Global.GetInstance.Fairyland;
        // ToList copies only the outer collection; the inner lists are the same objects held in
        // otherMapNpcList, so removals change the cache itself.
        List<List<ushort>> mapList = fairyland.otherMapNpcList.Values.ToList();
        for (int listIndex = 0; listIndex < mapList.Count; listIndex++)
        {
            List<ushort> list = mapList[listIndex];
            //从缓存npc列表中将npc移除
            for (int i = 0; i < npcList.Length; i++)
            {
                ushort iNpcId = Convert.ToUInt16(npcList[i]["NpcId"]);
                if (iNpcId >= NpcIdBegin && iNpcId <= NpcIdEnd)
                {
                    // List.Remove drops only the first match and does nothing when the id is
                    // absent.
                    list.Remove(iNpcId);
                }
            }
            //将dll中多余的npc直接移除
            for (int i = 0; i < list.Count; i++)
            {
                ushort iNpcId = list[i];
                if (iNpcId >= NpcIdBegin && iNpcId <= NpcIdEnd)
                {
                    fairyland.RemoveNpc(iNpcId, true);
                    // The index steps back after each removal call so the same slot is read again
                    // on the next pass.
                    i--;
                }
            }
        }
    }
    /// <summary>
    /// Shows the NPC talk the server asks for. Cert is stored before any early exit, and TallType 5
    /// or the contents "x" and "99" show nothing. The rest is wrapped in a callback that waits for
    /// a running battle to end. Inside it, type 2 plays an audio question, a leading '#' opens a
    /// layer and other non-empty content shows a dialog. Empty content falls through to the talk
    /// tables keyed by TallId for types 0, 1, 4 and 255.
    /// </summary>
    public static void OnCreateDialog(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        Global.GetInstance.Cert = (int)actionResult["Cert"];
        byte type = (byte)actionResult["TallType"];

        if (type == 5)//不弹出对话
        {
            return;
        }
        string content = (string)actionResult["Content"];

        if (content == "x" || content == "99")
        {
            return;
        }

        System.Action cb = () =>
        {
            ActionResult[] optionList = (ActionResult[])actionResult["ActionContent"];
            byte upDown = (byte)actionResult["State"];
            
            short npcId = (short)actionResult["NpcId"];
            // The name comes from NpcId before a non-zero NpcTempId replaces it; the replaced id
            // is what option replies and audio keys then use.
            string npcName = NpcData.GetInstance.GetNpcName((ushort)npcId);
            short tempId = (short)actionResult["NpcTempId"];
            if (tempId != 0)
                npcId = tempId;

            if (type == 2)//读音型
            {
                string audioId = AudioQuestionData.GetInstance.GetAudioPath((ushort)actionResult["TallId"]);
                // The clip is loaded from Audios plus the directory part of the path, under the
                // file part's name; e.g. "q/a1" loads a1 from Audios/q.
                GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/" + Path.GetDirectoryName(audioId), Path.GetFileName(audioId), (go) =>
                {
                    GameEnvironment.GetInstance.LoadScene("AudioQuestion", false, false, uiLayer =>
                    {
                        uiLayer.GetComponent<AudioQuestionLayer>().audioClip = (AudioClip)go;
                        // When the question finishes, the first option's action is sent.
                        uiLayer.GetComponent<AudioQuestionLayer>().overAction = () =>
                        {
                            MapEnc.SlectOption(npcId, Convert.ToUInt16(optionList[0]["AcitonId"]), upDown);
                        };
                    });
                });
            }
            else if (content.StartsWith("#"))
            {
                // The '#' is stripped and the rest names the layer, e.g. "#Shop" loads Shop.
                GameEnvironment.GetInstance.LoadScene(content.Remove(0, 1), false, false);
            }
            else
            {
                int desId;
                // Numeric content is a text id and is replaced by its language string; if that
                // string is empty, the talk-table branches below run instead.
                if (int.TryParse(content,out desId))
                {
                    content = LanguageData.GetInstance.GetDes(desId);
                }
                if (!string.IsNullOrEmpty(content))
                {
                    // While an NPC is being traced, a teleport array NPC takes its first option
                    // automatically and no dialog appears.
                    if (Global.GetInstance.Fairyland.TraceNpcData != null)
                    {
                        if (npcName.Contains("传送阵") || npcName.Contains("Teleportation Array"))
                        {
                            //选择第一个选项
                            MapEnc.SlectOption(npcId, Convert.ToUInt16(optionList[0]["AcitonId"]), upDown);
                            return;
                        }
                    }
                    GameBase.CreateDialog((obj) =>
                    {
                        obj.SetContent(npcName, GlobalMethod.ParseServerString(content), (ushort)actionResult["TallId"] == 0);
                        for (int i = 0; i < optionList.Length; ++i)
                        {
                            string optionString = GlobalMethod.ParseServerString((string)optionList[i]["ActionTalk"]);

                            ushort AcitonId = Convert.ToUInt16(optionList[i]["AcitonId"]);
                            obj.AddOption(optionString, () =>
                            {
                                // Only action ids with the top bit clear are sent: 0x0001 goes
                                // out, while 0x8001 shifts to 1 and the click does nothing.
                                if (AcitonId >> 15 == 0)
                                {
                                    MapEnc.SlectOption(npcId, AcitonId, upDown);
                                }
                            });
                        }
                    });
                    return;
                }
                // Content was empty from here on, so the lines come from the talk table listed
                // under TallId.
                List<int> talkIdList = NpcDialogueData.GetInstance.GetIdList((ushort)actionResult["TallId"]);
                if (type == 0)//随机
                {
                    // Random.Range with int bounds excludes the upper bound, so any index in the
                    // list can be chosen.
                    int talkId = talkIdList[UnityEngine.Random.Range(0, talkIdList.Count)];
                    npcName = NpcDialogueData.GetInstance.GetRole(talkId);
                    // A role of "r" is replaced by the player's name.
                    if (npcName == "r")
                    {
                        npcName = Global.GetInstance.Fairyland.RoleName;
                    }
                    content = NpcDialogueData.GetInstance.GetDialogue(talkId);

                    GameBase.CreateDialog((obj) =>
                    {
                        string audio = NpcData.GetInstance.GetVoiceClick1((ushort)npcId);

                        string audio2 = NpcData.GetInstance.GetVoiceClick2((ushort)npcId);
                        // "0" marks no voice; when both clips exist, each is chosen with even
                        // odds.
                        if (audio != "0")
                        {
                            string audio3 = audio;
                            if (audio2 != "0" && UnityEngine.Random.Range(0, 2) == 0)
                            {
                                audio3 = audio2;
                            }

                            // The same npcId + 1000 key is used to stop and then play, so an
                            // earlier voice under that key is cut off first.
                            AudioManager.StopAudio((ushort)(npcId + 1000));
                            AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", audio3), true, Global.GetInstance.Fairyland.GetNpc((ushort)npcId), (ushort)(npcId + 1000));
                        }

                        obj.SetContent(npcName, content, (audio == "0"));
                        for (int i = 0; i < optionList.Length; ++i)
                        {
                            string optionString = GlobalMethod.ParseServerString((string)optionList[i]["ActionTalk"]);

                            ushort AcitonId = Convert.ToUInt16(optionList[i]["AcitonId"]);
                            obj.AddOption(optionString, () =>
                            {
                                MapEnc.SlectOption(npcId, AcitonId, upDown);
                            });
                        }
                    });
                }
                else if (type == 1)//顺序
                {
                    // Builds one callback per talk line, walking backwards and inserting at the
                    // front so callBackList[k] shows line k. Each line's dialog continues to
                    // callBackList[k + 1], and the last line shows the options. Example with three
                    // lines: inserts happen for k = 2, 1, 0, giving [0, 1, 2], and the first line
                    // is shown only when k reaches 0 and the list is complete.
                    List<UnityEngine.Events.UnityAction> callBackList = new List<UnityEngine.Events.UnityAction>();
                    for (int i = talkIdList.Count - 1; i >= 0; i--)
                    {
                        // Copied on each pass so every callback keeps its own index.
                        int index = i;
                        int talkId = talkIdList[index];
                        string npcName1 = NpcDialogueData.GetInstance.GetRole(talkId);
                        string conent1 = NpcDialogueData.GetInstance.GetDialogue(talkId);
                        bool isMine = false;
                        if (npcName1 == "r")
                        {
                            isMine = true;
                            npcName1 = Global.GetInstance.Fairyland.RoleName;
                        }
                        string voice = null;
                        // Odd MyRole values use the boy voice, even ones the girl voice.
                        if (Global.GetInstance.Fairyland.MyRole % 2 == 1)
                        {
                            voice = NpcDialogueData.GetInstance.GetVoiceBoy(talkId);
                        }
                        else
                        {
                            voice = NpcDialogueData.GetInstance.GetVoiceGirl(talkId);
                        }
                        callBackList.Insert(0, () =>
                        {
                            if (voice != "0")
                            {
                                AudioManager.StopAudio((ushort)(npcId + 1000));
                                // Lines spoken by the player play from the role's transform,
                                // others from the NPC.
                                if (isMine)
                                {
                                    AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", voice), true, RoleController.GetInstance.transform, (ushort)(npcId + 1000));
                                }
                                else
                                {
                                    AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", voice), true, Global.GetInstance.Fairyland.GetNpc((ushort)npcId), (ushort)(npcId + 1000));
                                }
                            }
                            GameBase.CreateDialog((obj) =>
                            {
                                if (index == talkIdList.Count - 1)
                                {
                                    obj.SetContent(npcName1, conent1, false);
                                    for (int j = 0; j < optionList.Length; ++j)
                                    {
                                        string optionString = GlobalMethod.ParseServerString((string)optionList[j]["ActionTalk"]);

                                        ushort AcitonId = Convert.ToUInt16(optionList[j]["AcitonId"]);
                                        // An option's Music plays after the option is sent, under
                                        // the same key as the talk voices.
                                        string v = (string)optionList[j]["Music"];
                                        obj.AddOption(optionString, () =>
                                        {
                                            MapEnc.SlectOption(npcId, AcitonId, upDown);
                                            if (!string.IsNullOrEmpty(v))
                                            {
                                                AudioManager.StopAudio((ushort)(npcId + 1000));
                                                AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", v), true, RoleController.GetInstance.transform, (ushort)(npcId + 1000));
                                            }
                                        });
                                    }
                                }
                                else//有后续对话
                                {
                                    obj.SetContent(npcName1, conent1, false, callBackList[index + 1]);
                                }
                            }, true);
                        });
                        // Fires only on the final pass, when all callbacks exist.
                        if (index == 0)
                        {
                            callBackList[0]();
                        }
                    }
                }
                else if (type == 4)//职业对话
                {
                    // The talk id here is TallId itself rather than an entry from the talk table.
                    int talkId = (ushort)actionResult["TallId"];
                    npcName = NpcDialogueData.GetInstance.GetSchoolRole(talkId);
                    if (npcName == "r")
                    {
                        npcName = Global.GetInstance.Fairyland.RoleName;
                    }
                    content = NpcDialogueData.GetInstance.GetSchoolDialogue(talkId);

                    GameBase.CreateDialog((obj) =>
                    {

                        string voice;
                        if (Global.GetInstance.Fairyland.MyRole % 2 == 1)
                        {
                            voice = NpcDialogueData.GetInstance.GetSchoolVoiceBoy(talkId);
                        }
                        else
                        {
                            voice = NpcDialogueData.GetInstance.GetSchoolVoiceGirl(talkId);
                        }

                        AudioManager.StopAudio((ushort)(npcId + 1000));
                        // When the talk is flagged for reverb, a Generic reverb filter is added to
                        // the audio object through the play callback.
                        if (NpcDialogueData.GetInstance.GetReverb(talkId))
                        {
                            AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", voice), true, Global.GetInstance.Fairyland.GetNpc((ushort)npcId), (ushort)(npcId + 1000), null, (audio) =>
                            {
                                var tempReverb = audio.gameObject.AddComponent<AudioReverbFilter>();
                                tempReverb.reverbPreset = AudioReverbPreset.Generic;
                            });
                        }
                        else
                        {
                            AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", voice), true, Global.GetInstance.Fairyland.GetNpc((ushort)npcId), (ushort)(npcId + 1000));
                        }
                        obj.SetContent(npcName, content, false);
                        for (int i = 0; i < optionList.Length; ++i)
                        {
                            string optionString = GlobalMethod.ParseServerString((string)optionList[i]["ActionTalk"]);

                            ushort AcitonId = Convert.ToUInt16(optionList[i]["AcitonId"]);
                            obj.AddOption(optionString, () =>
                            {
                                MapEnc.SlectOption(npcId, AcitonId, upDown);
                                return;
                            });
                        }
                    });
                }
                else if (type == 255)//错误提示
                {
                    GameBase.CreateDialog((obj) =>
                    {
                        // The error text comes straight from the reply's Npc and Content fields.
                        obj.SetContent((string)actionResult["Npc"], (string)actionResult["Content"], true);
                    });
                }
            }
        };
        // Uses the same deferral as the trace path in OnChangeMapOrPos.
        Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
        if (battle != null)
        {
            battle.AddCallbackAtEnd(cb);
        }
        else
        {
            cb();
        }
    }
    /// <summary>
    /// Opens the layer named by the reply's content string.
    /// </summary>
    public static void OnOpenLayer(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        string layerPath = (string)actionResult["content"];
        GameEnvironment.GetInstance.LoadScene(layerPath, false, false);
    }
    public static void OnGoShimen(ActionResult actionResult)
    {
    }
    /// <summary>
    /// Spawns the listed NPCs at their positions under their temp ids. The sound tied to id 1222
    /// plays once after the loop, however many entries match.
    /// </summary>
    public static void OnAddProNpc(ActionResult actionResult)
    {
        ActionResult[] npcList = (ActionResult[])actionResult["NpcList"];
        bool isJunXin = false;
        for (int i = 0; i < npcList.Length; i++)
        {
            var var = npcList[i];
            ushort tempId = (ushort)var["TempId"];
            ushort npcId = (ushort)var["NpcId"];
            short posx = (short)var["PosX"];
            short posy = (short)var["PosY"];
            Global.GetInstance.Fairyland.CreateNpc(tempId, false, npcId, posx, posy);
            //对于军心有音效特殊处理
            if (npcId == 1222)
            {
                isJunXin = true;
            }
        }
        //对于军心有音效特殊处理
        if (isJunXin)
        {
            AudioManager.PlayAudio("Voice/Atk/303", false, null, 0);
        }
    }
    /// <summary>
    /// Removes an NPC by the temp id it was created with in OnAddProNpc.
    /// </summary>
    public static void OnRemoveProNpc(ActionResult actionResult)
    {
        ushort tempId = (ushort)actionResult["TempId"];
        Global.GetInstance.Fairyland.RemoveNpc(tempId, false);

    }
}

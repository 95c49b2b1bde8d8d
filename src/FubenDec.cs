/*
 * Handles server replies about entering instanced maps and about events inside them. Each method
 * takes an ActionResult, reads typed values by field name and updates the shared state in
 * Global.GetInstance.Fairyland, the active scene, dialogs and audio. Personal mode loads the
 * instance scene directly. In team mode the captain and followers agree automatically, and other
 * members are asked through a dialog. The NPC click, reward and scene-animation handlers wrap
 * their UI work in a callback. That callback goes to Battle.AddCallbackAtEnd when a Battle layer
 * exists, and runs at once otherwise. OnChangeData updates state right away but holds back its
 * messages and sounds until that callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;//IEnumerator,IEnumerable
using UnityEngine.Events;
using UnityEngine.EventSystems;


/// <summary>
/// Only static methods and no fields, so every handler shares state only through
/// Global.GetInstance.Fairyland and the singletons it calls.
/// </summary>
public class FubenDec {
    /// <summary>
    /// MapUUID and MapId are stored before any branch, so the scene callbacks here and
    /// OnStartEnterFuben read the same FubenId.
    /// </summary>
    public static void OnReceiveEnterFuben (ActionResult actionResult) {
      if (actionResult == null) {
          return;
      }

      // Called before any scene change, as OnStartEnterFuben also does.
      SynEntityMgr.Confirm(false);
      var ins = Global.GetInstance.Fairyland;
      ins.FubenUUId = (string)actionResult["MapUUID"];
      ins.FubenId = (short)actionResult["MapId"];
      // Each cast here is an unbox, so it must match the boxed type exactly: a boxed int read with
      // (short) throws InvalidCastException. The short countdown is widened to float for the
      // dialog timer.
      float time = (short)actionResult["CountDown"];
      //进入自己的副本场景中自己的副本档次不受队伍影响
      if ((byte)actionResult["Mode"] == (byte)GlobalHome.FubenMode.Personal) {
        // The callback runs after the scene has loaded and reads ins.FubenId at that moment, not
        // when the message arrived.
        GameEnvironment.GetInstance.LoadScene(FubenData.GetInstance.GetFubenFileName(ins.FubenId),true, false, delegate(GameObject a) {
            AudioManager.PlayBgMusic(FubenData.GetInstance.GetFubenFileName(ins.FubenId), true);
  
            // The same start X/Z pair goes to FubenEnc.EnterFuben and to the role position, with Y
            // fixed at 0.
            FubenEnc.EnterFuben(FubenData.GetInstance.GetStartX(ins.FubenId),FubenData.GetInstance.GetStartZ(ins.FubenId));
            RoleController.GetInstance.SetRolePos(FubenData.GetInstance.GetStartX(ins.FubenId),0,FubenData.GetInstance.GetStartZ(ins.FubenId),true, false);
           
            MyWorldLayer.GetInstance.SetMapName(FubenData.GetInstance.GetFubenName(ins.FubenId));
            }
        );
        // Returning here keeps personal mode out of the team confirmation logic below.
        return;
      }

      //异步提交结果，接收结果时可能用户已经开始操作了,此处收到进入副本请求时，当前未操作
      if (ins.IsCaptain || ins.IsFollowTeam) {
        // If the active scene's name equals the instance file name, the player is already inside
        // it. They only get a message and do not agree again.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == FubenData.GetInstance.GetFubenFileName(Global.GetInstance.Fairyland.FubenId)) {
            string currentName = FubenData.GetInstance.GetFubenName(Global.GetInstance.Fairyland.FubenId);
            GameBase.Msg("你已经在" + currentName + "了，无需重复进入", "You are already in " + currentName, true);
            return;
        }
        // The captain and following members agree without being asked.
        FubenEnc.AgreeEnterFuben();
        return;
      }

      // Every other member must confirm. The countdown from the server becomes the dialog's Time.
      GameBase.CreateDialog((obj) => {
          string fubenName = FubenData.GetInstance.GetFubenName(ins.FubenId);
          obj.SetContent("进入副本",  
                       string.Format("队长请求进入副本{0}，是否同意？", fubenName)
                       ,
                       true,null,
                       "Enter the instance",
                       string.Format("Captain requests to enter instance {0}, do you agree?", fubenName)
                      );
          obj.AddOption("同意", ()=>{
              
              // The scene is checked again when the button is clicked, because the scene may have
              // changed while the dialog was open.
              if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == FubenData.GetInstance.GetFubenFileName(Global.GetInstance.Fairyland.FubenId)) {
                  GameBase.Msg("你已经在" + FubenData.GetInstance.GetFubenFileName(Global.GetInstance.Fairyland.FubenId) + "了，无需重复进入");
                  return;
              }
              FubenEnc.AgreeEnterFuben();
              
          },"Accept");
          // Refusing sends the refusal through FubenEnc instead of entering.
          obj.AddOption("拒绝", ()=>{
                    FubenEnc.RefuseEnterFuben();
                }, "Refuse");
          obj.Time = time;
          },false);

    }

    /// <summary>
    /// Shows the UserName text as a message, then destroys whatever object sits at
    /// NormalLayer/Dialog. When nothing is there, only the message appears.
    /// </summary>
    public static void OnRefuseEnterFuben (ActionResult actionResult) {
      if (actionResult == null) {
        return;
      }
      string str = (string)actionResult["UserName"];
      GameBase.Msg(str);
      var tDialog = GameEnvironment.GetInstance.transform.Find("NormalLayer/Dialog");
      if(tDialog!=null)
         GameObject.Destroy(tDialog.gameObject);
    }

    /// <summary>
    /// There is no null check; the handler relies on the FubenId stored earlier by
    /// OnReceiveEnterFuben.
    /// </summary>
    public static void OnStartEnterFuben(ActionResult actionResult){ 
      SynEntityMgr.Confirm(false);
     
      GameEnvironment.GetInstance.LoadScene(FubenData.GetInstance.GetFubenFileName(Global.GetInstance.Fairyland.FubenId), 
        true, false, delegate(GameObject a) {
            // The id is read once inside the callback, so the music, start position and map name
            // all use the same value.
            short fubenId = Global.GetInstance.Fairyland.FubenId;
            AudioManager.PlayBgMusic(FubenData.GetInstance.GetFubenFileName(fubenId), true);
            FubenEnc.EnterFuben(FubenData.GetInstance.GetStartX(fubenId), FubenData.GetInstance.GetStartZ(fubenId));
            RoleController.GetInstance.SetRolePos(FubenData.GetInstance.GetStartX(fubenId), 0, 
            FubenData.GetInstance.GetStartZ(fubenId), true,  false);
            //凌风堂需要修改人物朝向
            if (fubenId == 3)
            {
                RoleController.GetInstance.SetRoleRotation(0, -45, 0);
            }
            MyWorldLayer.GetInstance.SetMapName(FubenData.GetInstance.GetFubenName(fubenId));
            }
        );
    }

    public static void OnEnterFubenSucess (ActionResult actionResult) {
    }


    //上传选项参数
    public static void OnClickNpc (ActionResult actionResult) {
      // On null the handler returns before Cert is touched.
      if (actionResult == null) {
        return;
      }
      // Cert is stored right away, outside the callback, so it updates even when the dialog is
      // held back behind a battle.
      Global.GetInstance.Cert = (int)actionResult["Cert"];
      // The closure keeps actionResult, and all of its fields are read only when the callback
      // runs.
      Action callback = () => {
          byte talkType = (byte)actionResult["TalkType"];
          ActionResult[] optionList = (ActionResult[])actionResult["ActionContent"];
          ushort talkid = (ushort)actionResult["TalkId"];
         

          // Convert.ToInt16 accepts any boxed numeric type, unlike the direct unboxing casts
          // around it.
          short npcId = Convert.ToInt16(actionResult["NpcId"]);
          //获取NPC名字
          string npcName = MapEventData.GetInstance.GetNpcName(npcId);

          string content = GlobalMethod.ParseServerString((string)actionResult["Content"]);

          // talkType decides the dialog form: voice question, class question, NPC voice, text
          // only, or options with optional sounds.
          switch(talkType)
          {
              //语音题
              case (byte)NpcDialogueData.NpcTalkType.VoiceQuestion:
              {
                  // The path is split into a directory, prefixed with "Audios/" and with
                  // backslashes turned into slashes, and a file name. For "q/x.mp3" that gives
                  // "Audios/q" and "x.mp3".
                  string audioPath  =  AudioQuestionData.GetInstance.GetAudioPath((ushort)actionResult["TalkId"]);
                  GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/" + System.IO.Path.GetDirectoryName(audioPath).Replace("\\", "/"),
                           System.IO.Path.GetFileName(audioPath), delegate (UnityEngine.Object go) {
                  // The order is: load the clip, load the AudioQuestion scene, hand over the clip,
                  // and show the answer dialog only when the layer runs overAction.
                  GameEnvironment.GetInstance.LoadScene("AudioQuestion", false, false, delegate (GameObject uiLayer) { 
                      uiLayer.GetComponent<AudioQuestionLayer>().audioClip = (AudioClip)go;
                      uiLayer.GetComponent<AudioQuestionLayer>().overAction = delegate {
                        GameBase.CreateDialog((obj) => {
                        obj.SetContent(npcName,content, true);
                        for(int i=0; i<optionList.Length; i++) {
                              string options = GlobalMethod.ParseServerString((string)optionList[i]["ActionTalk"]);
                              // The mask clears the top bit, so an ActionId of 0x8005 becomes 5.
                              ushort actionId =(ushort)(Convert.ToUInt16(optionList[i]["ActionId"]) & 0x7fff);
                              obj.AddOption(options,()=>{
                                      // Both question types send 30002 as the first argument,
                                      // where the NpcVoice and default branches send npcId.
                                      FubenEnc.SlectOption(30002,actionId);
                              });
                          }});
                      };
                      });
                  });
              }
              break;
              //课堂提问
              case (byte)NpcDialogueData.NpcTalkType.ClassQuestion:
              {
                  GameBase.CreateDialog((obj) => {
                  obj.SetContent(npcName,content,true);
                  for(int i=0; i<optionList.Length; i++) {
                          string options = GlobalMethod.ParseServerString((string)optionList[i]["ActionTalk"]);
                          ushort actionId =(ushort)(Convert.ToUInt16(optionList[i]["ActionId"]) & 0x7fff);
                          obj.AddOption(options,()=>{     
                          FubenEnc.SlectOption(30002,actionId);
                      });
                  }});
              }
              break;
              //Npc语音说话
              case (byte)NpcDialogueData.NpcTalkType.NpcVoice:
              {
                  GameBase.CreateDialog((obj) => {
                  // This form takes its speaker and text from talkid lookups instead of npcName
                  // and content.
                  obj.SetContent(NpcDialogueData.GetInstance.GetSchoolRole(talkid), NpcDialogueData.GetInstance.GetSchoolDialogue(talkid), false);
                 
                  
                  string voiceName;
                  // An odd MyRole picks the boy voice and an even one the girl voice, so 3 is boy
                  // and 4 is girl.
                  if(Global.GetInstance.Fairyland.MyRole % 2 == 1)
                      voiceName = NpcDialogueData.GetInstance.GetSchoolVoiceBoy(talkid);
                  else
                      voiceName = NpcDialogueData.GetInstance.GetSchoolVoiceGirl(talkid);
                  // Any voice still playing on the Npc channel is stopped first so two voices do
                  // not overlap.
                  AudioManager.StopAudio((ushort)AudioManager.VoiceOrder.Npc);

                
                  // When reverb is set for this talkid, the callback adds an AudioReverbFilter
                  // with the Generic preset to the playing object.
                  if(NpcDialogueData.GetInstance.GetReverb(talkid))
                      AudioManager.PlayAudio("Voice/Npc/" + string.Format("{0}",voiceName),true,
                      Global.GetInstance.Fairyland.GetNpc((ushort)npcId),(ushort)AudioManager.VoiceOrder.Npc,null,(y)=>{
                              var reverb = y.gameObject.AddComponent<AudioReverbFilter>();
                              reverb.reverbPreset = AudioReverbPreset.Generic;
                          });
                  else
                      AudioManager.PlayAudio("Voice/Npc/" + string.Format("{0}",voiceName),true,
                      Global.GetInstance.Fairyland.GetNpc((ushort)npcId),(ushort)AudioManager.VoiceOrder.Npc, null, null,false);

                  
                  for(int i=0; i<optionList.Length; i++) {
                          string options = GlobalMethod.ParseServerString((string)optionList[i]["ActionTalk"]);
                          ushort actionId =(ushort)(Convert.ToUInt16(optionList[i]["ActionId"]) & 0x7fff);
                          obj.AddOption(options,()=>{     
                          // Picking an option cuts off the NPC voice before the choice is sent.
                          AudioManager.StopAudio((ushort)AudioManager.VoiceOrder.Npc); 
                          FubenEnc.SlectOption(npcId,actionId);
                      });
                  }});
              
              }
              break;
              //没有点击Npc事件
              case (byte)NpcDialogueData.NpcTalkType.NoClicNpcTalk:
              {
                  // This form shows text only; it adds no options, so nothing is sent back.
                  GameBase.CreateDialog((obj) => {
                  obj.SetContent(npcName, content, true);});
          
              }
              break;
              default:
              {
                  //显示NPC边界菜单并带有语音
                  GameBase.CreateDialog((obj) => {
                  obj.SetContent(npcName, content, true);
                  for(int i=0; i<optionList.Length; i++) {
                      string options = GlobalMethod.ParseServerString((string)optionList[i]["ActionTalk"]);
                      ushort actionId =(ushort)(Convert.ToUInt16(optionList[i]["ActionId"]) & 0x7fff);
                      // Each option may carry its own Music. It plays at the role's transform on
                      // click only when it is non-empty.
                      string selVoice =(string)optionList[i]["Music"];
                      obj.AddOption(options,()=>{
                              if(!string.IsNullOrEmpty(selVoice))
                                  AudioManager.PlayAudio(selVoice, true, RoleController.GetInstance.transform,
                                           0, null,null,false);
                              FubenEnc.SlectOption(npcId,actionId);
                          });
                  }});
              }
              break;
          }
      };

      Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");

      // If a Battle layer is active, the dialog waits until its end callbacks; otherwise it opens
      // at once.
      if (battle != null)
        battle.AddCallbackAtEnd(callback);
      else
        callback();
    }
    //Npc列表下发
    public static void OnCreateNpc (ActionResult actionResult) {
      if (actionResult == null) {
          return;
      }
      ActionResult[] npcList = (ActionResult[])actionResult["NpcList"];
     // Each entry splits its Type byte in two. The low 4 bits choose the NPC kind, and the high 4
     // bits control locking.
     for (int i = 0; i < npcList.Length; i++) {
         //Npc位置X
         short npcId = (short)npcList[i]["NpcId"];
         int posX = (int)npcList[i]["PosX"];
         //Npc位置Z
         int posY = (int)npcList[i]["PosY"];
        //Npc的名字，调用文件获取
        string npcName = MapEventData.GetInstance.GetNpcName(npcId);
        //Npc模型资源Id
        string modelId = (string)npcList[i]["ModelId"];
           //2进制表示的npc特征需拆分本地用
         //npc特征 特征之间是或的关系4bit类型type+掩码
         byte npcNature = (byte)npcList[i]["Type"];
         //根据任务类型确定不同的小图标图标（可选）
         //四位表示特征，可自由选择四位左移，分别是0x1 0x2 0x4 0x8
         byte type = (byte)(npcNature & 0x0F);
         //4位掩码表示是否接受或提交任务，  4表示不提交，2表示不接受，0表示自动提交接受
         bool isLock = (((npcNature >> 4) & 0x0F) == 4) ? false : true;

          // For Type 0x42, the kind is 2 and the high nibble is 4, so isLock is false. For 0x22,
          // isLock is true, because only a high nibble of exactly 4 unlocks.
          switch (type) {
             // CaptionChat entries, like unknown kinds, create no NPC.
             case (byte)NpcDialogueData.MessageLayout.CaptionChat :
                continue;
             case (byte)NpcDialogueData.MessageLayout.TaskNpc :
                // Task and common NPCs differ only in the true/false flag passed to
                // CreateFubenNpc.
                Global.GetInstance.Fairyland.CreateFubenNpc(npcId, posX, posY, npcName, modelId, true, isLock);
              continue;
             case (byte)NpcDialogueData.MessageLayout.CommonNpc :
               Global.GetInstance.Fairyland.CreateFubenNpc(npcId, posX, posY, npcName, modelId, false, isLock);
             continue;
             default : 
              continue;
          }  
     }
    }
    //设置Npc状态
    public static void OnSetNpc (ActionResult actionResult) {
     if (actionResult == null) {
           return;
     }
     // Both arrays must be non-null because their Length is read. CheckList entries are added
     // before any NPC state changes.
     ActionResult[] npcList = (ActionResult[])actionResult["NpcList"];
     ActionResult[] CheckList = (ActionResult[])actionResult["CheckList"];

     for (int i = 0; i < CheckList.Length; i++) {
          Global.GetInstance.Fairyland.AddCheckList((byte)CheckList[i]["NpcType"], 
             (ushort)CheckList[i]["key"]);
           
     }
     for(int i = 0; i < npcList.Length; i++){
         short npcId = (short)npcList[i]["NpcId"];
         // Hide, Display and Delete each call their Fairyland method; any other state leaves the
         // NPC as it is.
         switch((byte)npcList[i]["NpcState"]){
             case (byte)NpcDialogueData.NpcState.Hide:
                 Global.GetInstance.Fairyland.HideFubenNpc(npcId);
                 continue;
             case (byte)NpcDialogueData.NpcState.Display:
                 Global.GetInstance.Fairyland.ShowFubenNpc(npcId);
                 continue;
             case (byte)NpcDialogueData.NpcState.Delete:
                 Global.GetInstance.Fairyland.DelFubenNpc(npcId);
                 continue;
             default:
             continue;
         }
     }
    }
   
  /// <summary>
  /// Handles the sections Prop, Skill, Coin, Role, Pet, GhostExploreAttriList, RoleMeritsList,
  /// RoleAttri and ErrInfo in that order. Each array must be non-null, and most sections use only
  /// their first entry. State changes apply at once, while toasts, sounds and the chat line wait
  /// for the callback at the end.
  /// </summary>
  public static void OnChangeData(ActionResult actionResult)
  {
      if(actionResult == null)
      {
          return;
      }
      Global.GetInstance.Cert = (int)actionResult["Cert"];
      //展示将道具和钱奖励的提示消息
      List<string> message = new List<string>();

      //判断是否需要播放声音相关的标志
      bool needPlaySound_money = false;
      // These flags record which sounds to play. They are set now and read only inside the
      // deferred callback.
      bool needPlaySound_exp = false;
      bool needPlaySound_Mer = false;

      //游戏信息
      var gameUIInfo = Global.GetInstance.Fairyland;
      // Collects every reward text into one system chat line, while the message list holds the
      // same texts as separate toasts.
      ChatInfo chatinfo = new ChatInfo();
      HomeItemData data = HomeItemData.GetInstance;
      //添加道具数据
      ActionResult[] itemResult = (ActionResult[])actionResult["Prop"];
      bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;

      // English joins texts with ". ", Chinese with a full-width comma.
      string splitSign = useEnglish ? ". ": "，";     //分隔符号

      for(byte i = 0; i < itemResult.Length; i++)
      {
          string uuid = (string)itemResult[i]["PropUUID"];
          int itemid =(int)itemResult[i]["PropId"];
          int freenum = (int)itemResult[i]["FreePropNum"];
          int limitnum = (int)itemResult[i]["LimitPropNum"];
          
          short eventId = (short)itemResult[0]["EventId"];
         
          //若没有道具剩余，则则展示丢失了几个道具
          int frontitemnum= gameUIInfo.GetBagItemNum((int)itemid)- freenum - limitnum;
          // An event id above 0 uses that event's text with %p replaced by the item name.
          // Otherwise the change is the old bag count minus the new free and limited counts, read
          // before SetBagItemNum overwrites them. A bag of 5 with free 2 and limited 1 reports
          // "Lost 2"; a bag of 1 with free 3 reports "Got 2".
          if((short)eventId > 0)
          {
                string message1 = ExploreEventData.GetInstance.GetDescribe((short)eventId).Replace("%p", HomeItemData.GetInstance.GetItemName(itemid));
                message.Add(message1);
                chatinfo.msg+=message1;
          }
          else  if(frontitemnum > 0)
          {
              string str = data.GetItemName(itemid);
              //不需要立即隐藏道具
              string message1 = useEnglish ? string.Format("Lost {0} {1}", frontitemnum, str):string.Format ("失去{0}个{1}", frontitemnum, str);
              message.Add(message1);
              if(string.IsNullOrEmpty(chatinfo.msg))
                  chatinfo.msg +=message1;
              else
                  chatinfo.msg += splitSign+message1;
          }
          else if(frontitemnum < 0)
          {
              string str = data.GetItemName(itemid);
              string message1 = useEnglish ? string.Format("Got {0} {1}", -frontitemnum, str):string.Format ("获得{0}个{1}", -frontitemnum, str);
               message.Add(message1);
               if(string.IsNullOrEmpty(chatinfo.msg))
                  chatinfo.msg +=message1;
              else
                  chatinfo.msg += splitSign+message1;
          }

          //更新背包中的道具数量
          gameUIInfo.SetBagItemNum(uuid,itemid,freenum,limitnum);

          // Only for this item id, an open ShopJy1 layer refreshes its currency display.
          if(itemid == 10505)
          {
              JYShopLayer1 layer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer1>("ShopJy1");
              if(layer != null)
              {
                  layer.UpdateCurrency();
              }
          }
      }

      //更新技能展示
      ActionResult[] skillResult = (ActionResult[])actionResult["Skill"];
      if(skillResult.Length > 0)
      {
        //技能变更是一次处理一个技能也是要求一次技能更新一个技能
          short skillId = (short)skillResult[0]["Id"];
          //获得的技能经验是属于玩家法术类型，没有教授技能
          HomeSkill skill = gameUIInfo.FindPracticeByType(ResearchData.GetInstance.GetType(skillId));

          // When no practice skill of that type exists, the skill section is skipped silently.
          if(skill!= null)
          {
              // The total Exp is stored, while the message reports the change from varSkillExp.
              skill.practiceExp = (int)skillResult[0]["Exp"];

             string ResearchName = ResearchData.GetInstance.GetName(skillId);
              string message1 = useEnglish ? string.Format("Got {0} {1} experience", (int)skillResult[0]["varSkillExp"], ResearchName) : string.Format("获得{0}{1}经验",(int)skillResult[0]["varSkillExp"], ResearchName );
              message.Add(message1);
              if(string.IsNullOrEmpty(chatinfo.msg))
                  chatinfo.msg +=message1;
              else
                  chatinfo.msg += splitSign+message1;

              //这里简单的以技能ID作为技能等级表示
              if(skillId > skill.id)
              {
                  // A larger id counts as a level-up. Stored id 101 and new id 102 add an upgrade
                  // note using GetLevel(102).
                  var level = ResearchData.GetInstance.GetLevel(skillId);
                  chatinfo.msg+=splitSign + (useEnglish ? string.Format("Your {0} has been upgraded to level {1}", ResearchName, level):string.Format("你的{0}提升至{1}级", ResearchName, level));
              }
              // The new id is stored only after the comparison, so the next update compares
              // against this one.
              skill.id = skillId;
              
          }

      }


      //更新通用钱币
      ActionResult[]  coinResult = (ActionResult[])actionResult["Coin"];
      if(coinResult.Length >  0)
      {
          for(int i = 0; i < coinResult.Length; i++)
          {
              byte type = (byte)coinResult[i]["Type"];      //获得修改钱币的类型
              int varNum = (int)coinResult[i]["VarNum"];
              int curNum = (int)coinResult[i]["CurNum"];
              string coinstr = null;
              // Types 0, 1 and 2 set Xianshi, Lingshi and HomeCoin. Any other type changes
              // nothing, and coinstr stays null, which string.Format prints as empty.
              switch(type)
              {
                  case 0:
                        gameUIInfo.Xianshi = curNum;
                        coinstr = useEnglish ? "Immortal Stone": "仙石";
                    break;
                  case 1:
                        gameUIInfo.Lingshi = curNum;
                        coinstr = useEnglish ? "Spirit Stone": "灵石";
                    break;
                      //相比上面类型目前2为实际的货币仙币
                  case 2:
                        gameUIInfo.HomeCoin = curNum;
                        coinstr = useEnglish ? "Immortal Coin": "仙币";
                    break;
                  default:
                    break;
              }

              // Only a gain sets the coin sound; a loss just adds a message.
              if(varNum > 0)
              {
                  string message1 = useEnglish ? string.Format("Got {0} {1}", varNum, coinstr) : string.Format("获得{0}{1}",varNum,coinstr);
                  message.Add(message1);
                  if(string.IsNullOrEmpty(chatinfo.msg))
                      chatinfo.msg +=message1;
                  else
                      chatinfo.msg += splitSign+message1;
                  needPlaySound_money = true;
               
              }
              else if(varNum < 0)
              {
                  varNum = -varNum;
                  string message1 = useEnglish ? string.Format("Lost {0} {1}", varNum, coinstr) : string.Format("失去{0}{1}",varNum,coinstr);
                  message.Add(message1);
                  if(string.IsNullOrEmpty(chatinfo.msg))
                      chatinfo.msg +=message1;
                  else
                      chatinfo.msg += splitSign+message1;
              }
          }
          // The open bag refreshes its money once, after all coin entries are applied.
          BagLayer bag = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
          if(bag != null)
          {
              bag.ShowMoney();
          }
      }

      //更新主角经验
      ActionResult[] roleResult = (ActionResult[])actionResult["Role"];
      if(roleResult.Length > 0)
      {
          // RoleExp is the new total, and VarExp is the gain shown to the player.
          gameUIInfo.CurExp = (int)roleResult[0]["RoleExp"];
          int varExp = (int)roleResult[0]["VarExp"];
          string message1 = useEnglish ? string.Format("Got {0} EXP", varExp) : string.Format("获得{0}经验", varExp);
          message.Add(message1);
          if(string.IsNullOrEmpty(chatinfo.msg))
              chatinfo.msg +=message1;
          else
              chatinfo.msg += splitSign+message1;
          // The level comes boxed as a short, so it is unboxed as short before being narrowed to
          // byte.
          gameUIInfo.RoleLv = (byte)(short)roleResult[0]["RoleLv"];
          needPlaySound_exp = true;
      }

      ActionResult[] petResult =  (ActionResult[])actionResult["Pet"];
      if(petResult.Length > 0)
      {
          string petUUID = (string)petResult[0]["PetUUID"];
          // A known pet is updated in place. An unknown UUID fetches the whole pet list instead.
          HomePet pet = gameUIInfo.FindPet(petUUID);
          if(pet != null)
          {
              pet.exp = (int)petResult[0]["PetExp"];
              int varexp = (int)petResult[0]["VarExp"];
              string message1 = useEnglish ? string.Format("You pet {0} got {1} EXP",pet.name, varexp) : string.Format("你的宠物{0}获得{1}经验",pet.name, varexp);
              message.Add(message1);
              if(string.IsNullOrEmpty(chatinfo.msg))
                  chatinfo.msg +=message1;
              else
                  chatinfo.msg += splitSign+message1;
              ushort levelResult =(ushort) petResult[0]["PetLevel"];
              // A level-up note appears only when the new level is higher than the stored one, and
              // that is checked before pet.level is overwritten.
              if(levelResult > pet.level)
              {
                  message1 = useEnglish ? string.Format("You pet {0} has been upgraded to level {1}",pet.name, levelResult):  string.Format("你的宠物{0}升到{1}级了",pet.name, levelResult);
                  message.Add(message1);
                  chatinfo.msg+=splitSign+message1;
              }
              pet.level = levelResult;

              //同步宠物更新
              gameUIInfo.RefreshPetListInfo();

          }
          else
          {
               PetEnc.GetPetList("");       //此时更新宠物列表，防止玩家刚开始克隆出的宠物没有后续通知导致经验，属性变更而宠物模块属性没变
          }
      }
      //更新金币战的经验属性变更
      ActionResult[] goldExploreResult = (ActionResult[])actionResult["GhostExploreAttriList"];
      if(goldExploreResult.Length > 0)
      {
          short eventId = (short)goldExploreResult[0]["EventId"];
          int curScore = (int)goldExploreResult[0]["CurrentScore"];
          short varScore = (short)goldExploreResult[0]["varScore"];
          int totalScore = (int)goldExploreResult[0]["TotalScore"];

          // The score change is shown without its sign.
          varScore = (short)Mathf.Abs(varScore);
          
          if(eventId != 0)
          {
              // The high byte holds the chest count and the low byte the event id, so 0x0305 gives
              // 3 chests and event 5.
              int AwardCount =eventId>>8;
              eventId &=0xff;
              
            string message1 = ExploreEventData.GetInstance.GetDescribe(eventId).Replace("%d",varScore.ToString());
              if(AwardCount > 0)
              {
                  message1 += useEnglish ? string.Format(" {0} treasure chests have been opened today.", AwardCount) : string.Format("，今日已开启{0}个宝箱", AwardCount);
              }
            message.Add(message1);
            chatinfo.msg += message1;

          }
          // The open Ghost layer gets the total and current scores even when eventId is 0.
          GhostdomLayer ghost = GameEnvironment.GetInstance.GetSceneLayerController<GhostdomLayer>("Ghost");
          if(ghost != null)
          {
              ghost.UpdateTotalScorel(totalScore, curScore);
          }
      }

      //更新功德信息
      ActionResult[] roleMeritsResult = (ActionResult[])actionResult["RoleMeritsList"];
      // This section plays its sound right away whenever it is present, unlike the other sounds,
      // which wait for the callback.
      if(roleMeritsResult.Length > 0)
      {
          byte MeritsUpLv =(byte)(short)roleMeritsResult[0]["MeritsUpLv"];      //功德升级的等级
          int MertisUpExp = (int)roleMeritsResult[0]["MeritsUpExp"];
          int varExp = (int)roleMeritsResult[0]["VarExp"];
          int vitality = (int)roleMeritsResult[0]["VitalityValue"];
          int soulPoint = (int)roleMeritsResult[0]["SoulAttributeValue"];
          // Merits and rank are updated only for a positive gain.
          if(varExp > 0)
          {
                string message1 = useEnglish ? string.Format("Got {0} Merit", varExp) : string.Format("获得{0}功德", varExp);
                message.Add(message1);
                if(string.IsNullOrEmpty(chatinfo.msg))
                  chatinfo.msg +=message1;
                else
                  chatinfo.msg += splitSign+message1;
              gameUIInfo.Merits = MertisUpExp;
              //保存原有的等级
              byte originUp = gameUIInfo.UpLv;
              // originUp is read before UpdaetUpLv, so a rise from 2 to 3 adds the congratulation
              // message and the level-up sound.
              gameUIInfo.UpdaetUpLv(MeritsUpLv, false);
              //增加提示升级提示
              if(originUp < MeritsUpLv)
              {
                  needPlaySound_Mer = true;
                  string mertisName = MeritsUpData.GetInstance.GetName(MeritsUpLv);
                  message.Add(useEnglish ? string.Format("Congratulations on reaching the {0} realm!", mertisName) : string.Format("恭喜您提升至{0}境界！",mertisName));
              }

            RoleLayer role =  GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
              if(role != null)
              {
                  role.IntFlyInfo();
              }
          }

          if(vitality > 0)
          {
              string message1 = useEnglish ? string.Format("Currently possessing {0} Vitality", vitality) : string.Format("当前拥有{0}活力", vitality);
              message.Add(message1);
              chatinfo.msg+= splitSign+message1;
          }

          // SoulEnergy is updated only when the value is positive; 0 leaves it unchanged.
          if(soulPoint > 0)
          {
               string message1 = useEnglish ? string.Format("Currently possessing {0} Soul Points", soulPoint): string.Format("当前拥有{0}命魂点数", soulPoint);
              message.Add(message1);
              chatinfo.msg+= splitSign+message1;
              gameUIInfo.SoulEnergy = soulPoint;
          }
          //播放音乐
           AudioManager.PlayAudio("Sound/Game/fubenjiangli",false,null);
            
      }


      //更新角色属性
      ActionResult[] roleAttriResult = (ActionResult[])actionResult["RoleAttri"];
      if(roleAttriResult.Length > 0)
      {
        
          // int.MinValue means unchanged. With HP at MinValue and HPLimit at 500, only MaxHp is
          // updated.
          int tHP = (int)roleAttriResult[0]["HP"];
          int tHPLimit = (int)roleAttriResult[0]["HPLimit"];
          int tMP = (int)roleAttriResult[0]["MP"];
          int tMPLimit = (int)roleAttriResult[0]["MPLimit"];
          //角色当前属性
          if (tHP != int.MinValue)
          {
            gameUIInfo.CurHp = tHP;
          }

          if (tHPLimit != int.MinValue) 
          {
            gameUIInfo.MaxHp = tHPLimit;
          }

          if (tMP != int.MinValue) 
          {
            gameUIInfo.CurMp = tMP;
          }

          if (tMPLimit != int.MinValue) 
          {
              gameUIInfo.MaxMp = tMPLimit;
          }
          //更新角色当前信息界面
        RoleLayer roleInfoLayer = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
          if(roleInfoLayer != null)
          {
              roleInfoLayer.CallBackRefreshInfo();
          }

          //更新角色红蓝条状态
          MyWorldLayer world = MyWorldLayer.GetInstance;
          // The world layer's role bars refresh after the four values are applied.
          if(world != null)
          {
              world.UpdateRoleInfo();
          }
      }

      //目前只支持通知类的错误信息提示
      string errInfo = (string)actionResult["ErrInfo"];
      // The error text goes only into the toast list, not into the chat line.
      if(!string.IsNullOrEmpty(errInfo))
      {
          message.Add(errInfo);
      }

      // The callback plays the queued sounds first, then shows each toast in order, then adds the
      // chat line.
      Action callback = () => {
          if(needPlaySound_money)
          {
              AudioManager.PlayAudio("Sound/Game/xianbi",false,null);
          }
          if(needPlaySound_exp)
          {
              AudioManager.PlayAudio("Sound/Game/fubenjiangli",false,null);
          }
          if(needPlaySound_Mer)
          {
              AudioManager.PlayAudio("Sound/Game/shengjile", true, null);
          }

          foreach(string str in message)
          {
              GameBase.Msg(str);
          }

          ChatJyLayer chat = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
          // The timestamp is taken when the callback runs, which after a battle can be later than
          // when the data arrived.
          chatinfo.dateTime = DateTime.Now;
          // The chat line is added only when the chat layer is open and some text was collected.
          if(chat != null && !string.IsNullOrEmpty(chatinfo.msg))
          {
             chat.AddSystemChat(chatinfo);
          }
      };
      Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");

      if (battle != null)
        battle.AddCallbackAtEnd(callback);
      else
        callback();
  }

  /// <summary>
  /// Returns before deferring anything if there is no fubenLayer; the layer found now is the one
  /// the callback uses.
  /// </summary>
  public static void OnSetFubenScene(ActionResult actionResult)
  {
      if(actionResult == null)
      {
          return;
      }
      FubenLayer Fuben = Global.GetInstance.Fairyland.fubenLayer;
      if(Fuben == null)
      {
          return;
      }

      Action callback = () => {
          byte state = (byte)actionResult["State"];
          ActionResult[] animationList = (ActionResult[])actionResult["AnimationList"];
          // State 0 runs each listed id as a start action and state 1 as a normal action; any
          // other state does nothing.
          if(state == 0)
          {
            for(byte i= 0; i < animationList.Length; i++)
            {
                ushort animationId =  (ushort)animationList[i]["Id"];
                Fuben.CallStartAction(animationId);
            }
          }
          else if( state == 1)
          {
              for(byte i= 0; i < animationList.Length; i++)
            {
                ushort animationId =  (ushort)animationList[i]["Id"];
                Fuben.CallNormaltAction(animationId);
            }
          }

      };
      Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");

      if (battle != null)
        battle.AddCallbackAtEnd(callback);
      else
        callback();

  }

  /// <summary>
  /// Needs the object tagged 3DRoot to carry a Bamen component, and otherwise does nothing.
  /// </summary>
  public static void OnStartGame(ActionResult actionResult)
  {
      if(actionResult == null )
     {
         return;
     }

     var tmpBomen = GameObject.FindWithTag("3DRoot");
     if(tmpBomen == null)
     {
         return;
     }

    Bamen bamen =  tmpBomen.GetComponent<Bamen>();
     if(bamen == null)
     {
         return;
     }
     //启动游戏场景脚本
     int gameIndex = (int)actionResult["GameIndex"];     //激活的游戏序号
     // GameIndex 1 starts StartShoot and 2 starts StartSherkmouse; any other index does nothing.
     if(gameIndex == 1)
     {
            //启动射击游戏
           bamen.StartShoot();
     }
     else if(gameIndex == 2)
     {
         //启动打老鼠游戏
         bamen.StartSherkmouse();
     }
     
  }
}

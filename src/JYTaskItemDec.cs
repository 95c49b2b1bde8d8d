/*
 * Turns server replies about home tasks, task rewards and the daily schedule into data for the
 * Renwu, Schedule and ChatJy layers and the shared GlobalHome store. List replies open their scene
 * if needed and fill it in the load callback, while single-task replies only reach a layer that is
 * already open. The reward handler updates the store at once. It collects the player-facing
 * messages into one action, which runs after the current battle ends if a Battle layer exists, and
 * otherwise runs immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class JYTaskItemDec
{
    /// <summary>
    /// 获得家园任务列表
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnTaskItemList(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("获取家园任务列表失败");
            return;
        }

        // TaskItemInfo holds one result per task; each becomes a Task with its type, progress
        // count, reward and state flags, and two values.
        ActionResult[] _taskItemList = (ActionResult[])actionResult["TaskItemInfo"];
        List<Task> taskList = new List<Task>();

        Task temp = null;
        for (int i = 0; i < _taskItemList.Length; i++) {
            temp = new Task((int)_taskItemList[i]["TaskId"]);
            temp.type = (byte)_taskItemList[i]["TaskType"];
            temp.taskNum = (int)_taskItemList[i]["TaskNum"];
            temp.isReward = (byte)_taskItemList[i]["IsReward"];
            temp.taskState = (byte)_taskItemList[i]["TaskState"];
            temp.value1 = (int)_taskItemList[i]["value1"];
            temp.value2 = (int)_taskItemList[i]["value2"];
            taskList.Add(temp);
        }
        // OrderBy on a bool puts false first, so type 7 tasks come first, then type 6, then the
        // rest, with type 4 last. The sort is stable, so order within a group is kept; types 4, 1,
        // 6, 7 become 7, 6, 1, 4.
        taskList = taskList.OrderBy(a => a.type != 7).ThenBy(a => a.type != 6).ThenBy(a => a.type == 4).ToList();
        JYTaskLayer jyTaskLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYTaskLayer>("Renwu");
        if (jyTaskLayer !=null) {
            jyTaskLayer.SetAllTaskList(taskList);
        }
        else {
            // If the Renwu layer is not open, the scene is loaded and the sorted list is applied
            // in the callback once the layer exists.
            GameEnvironment.GetInstance.LoadScene("Renwu", false, false, delegate (GameObject uiLayer) {
                uiLayer.GetComponent<JYTaskLayer>().SetAllTaskList(taskList);
            }, false);
        }
    }

    /// <summary>
    /// 放弃家园任务
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGiveUpTask(ActionResult actionResult) {

        if (actionResult == null) {
            Debug.Log("放弃家园任务失败");
            return;
        }
        // The full task state from the reply is rebuilt and passed to the open layer; if Renwu is
        // closed, the reply has no effect.
        Task _task = new Task((int)actionResult["TaskId"]);
        _task.type = (byte)actionResult["TaskType"];
        _task.taskNum = (int)actionResult["TaskNum"];
        _task.value1 = (int)actionResult["value1"];
        _task.value2 = (int)actionResult["value2"];
        _task.isReward = (byte)actionResult["IsReward"];
        _task.taskState = (byte)actionResult["TaskState"];
        JYTaskLayer jyTaskLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYTaskLayer>("Renwu");
        if (jyTaskLayer != null) {
            jyTaskLayer.DoWithGiveUpTask(_task);
        }

    }

    /// <summary>
    /// 接收家园任务
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnAcceptTask(ActionResult actionResult) {

        if (actionResult == null) {
            Debug.Log("接收家园任务失败");
            return;
        }
        int _taskId = (int)actionResult["TaskId"];
        // Here value1 and value2 are unboxed as ushort, so the reply must box them as ushort.
        ushort _value1 = (ushort)actionResult["value1"];
        ushort _value2 = (ushort)actionResult["value2"];
        JYTaskLayer jyTaskLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYTaskLayer>("Renwu");
        if (jyTaskLayer != null) {
            jyTaskLayer.DoWithAcceptTask(_taskId, _value1, _value2);
        }

    }

    public static void OnHandInTask(ActionResult actionResult) {

    }

    public static void OnTaskReward(ActionResult actionResult) {
        if (actionResult == null) {
            return;
        }

        // message gathers one popup line per change, and chatinfo.msg joins the same lines into a
        // single chat entry.
        List<string> message = new List<string>();
        bool needPlaySound = false;
        
        GlobalHome global = Global.GetInstance.Fairyland;
        ChatInfo chatinfo = new ChatInfo();

        HomeItemData itemData = HomeItemData.GetInstance;
        ActionResult[] _itemList = (ActionResult[])actionResult["ItemList"];

        bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        // Parts of the chat entry are joined with ". " in English and with a full-width comma
        // otherwise; the first part gets no separator.
        string reward_split = useEnglish ? ". " : "，";

        for (byte i = 0; i < _itemList.Length; i++) {
            string _uuid = (string)_itemList[i]["PropUUID"];
            int _itemId = (int)_itemList[i]["PropId"];
            int _freeNum = (int)_itemList[i]["FreePropNum"];
            int _limitNum = (int)_itemList[i]["LimitPropNum"];
            // num is the old bag count minus the new free and limited counts. A bag count of 5
            // against new counts of 3 and 0 gives 2, reported as lost; a bag count of 1 against 4
            // and 0 gives -3, reported as 3 gained.
            int num = global.GetBagItemNum(_itemId) - _freeNum - _limitNum;
            if (num > 0) {
                string _lostItemname = itemData.GetItemName(_itemId);
                string text = useEnglish ? string.Format("Lost {0} {1}", num, _lostItemname) : string.Format("失去{0}个{1}", num, _lostItemname);
                message.Add(text);
                if (string.IsNullOrEmpty(chatinfo.msg)) {
                    chatinfo.msg += text;
                }
                else {
                    chatinfo.msg += reward_split + text;
                }
            }
            else {
                string _getItemname = itemData.GetItemName(_itemId);
                string text = useEnglish ? string.Format("Got {0} {1}", -num, _getItemname) : string.Format("获得{0}个{1}", -num, _getItemname);
                message.Add(text);
                if (string.IsNullOrEmpty(chatinfo.msg)) {
                    chatinfo.msg += text;
                }
                else {
                    chatinfo.msg += reward_split + text;
                }
            }
            // The bag is updated only after num is computed, since num depends on the old count.
            global.SetBagItemNum(_uuid, _itemId, _freeNum, _limitNum);
        }
        // Only a positive varSkillExp triggers the research update; SkilId and SkillExp are read
        // only in that case.
        int _addResearchExp = (int)actionResult["varSkillExp"];
        if(_addResearchExp > 0) {
            int _researchId = (int)actionResult["SkilId"];

            string name = ResearchData.GetInstance.GetName(_researchId);
            string text = useEnglish ? string.Format("Got {0} {1} experience", _addResearchExp, name) : string.Format("获得{0}{1}经验", _addResearchExp, name);
            message.Add(text);
            if (string.IsNullOrEmpty(chatinfo.msg)) {
                chatinfo.msg += text;
            }
            else {
                chatinfo.msg += reward_split + text;
            }
            
            // The practice skill is found by research type; a null result skips the update, but
            // the gain message is still kept.
            HomeSkill _skilltmp = global.FindPracticeByType(ResearchData.GetInstance.GetType(_researchId));
            if (_skilltmp != null) {
                _skilltmp.practiceExp = (int)actionResult["SkillExp"];
                // A returned id higher than the stored one is treated as a level-up. A stored 1003
                // and a returned 1004 add an upgrade line, and the stored id becomes the returned
                // one in every case.
                if (_researchId > _skilltmp.id) {//已经升级了
                    short level = ResearchData.GetInstance.GetLevel(_researchId);
                    text = useEnglish ? string.Format("Your {0} has been upgraded to level {1}", name, level) : string.Format("你的{0}提升至{1}级", name, level);
                    message.Add(text);
                    // No empty check is needed here, because the experience line above was already
                    // added.
                    chatinfo.msg += reward_split + text;
                }
                _skilltmp.id = _researchId;

            }
        }
        int _addHomeCoin = (int)actionResult["varHomeCoin"];
        // A zero change leaves HomeCoin untouched; otherwise the new total replaces it, and the
        // sign picks the gain or the loss text.
        if(_addHomeCoin != 0) {
            global.HomeCoin = (int)actionResult["HomeCoin"];
            if (_addHomeCoin > 0) {
                // Only a coin gain plays the coin sound, later inside the deferred action.
                needPlaySound = true;
                string text = useEnglish ? string.Format("Got {0} Immortal Coin", _addHomeCoin) : string.Format("获得{0}仙币", _addHomeCoin);
                message.Add(text);
                if (string.IsNullOrEmpty(chatinfo.msg)) {
                    chatinfo.msg += text;
                }
                else {
                    chatinfo.msg += reward_split + text;
                }
            }
            else {
                string text = useEnglish ? string.Format("Lost {0} Immortal Coin", -_addHomeCoin) : string.Format("失去{0}仙币", -_addHomeCoin);
                message.Add(text);
                if (string.IsNullOrEmpty(chatinfo.msg)) {
                    chatinfo.msg += text;
                }
                else {
                    chatinfo.msg += reward_split + text;
                }
            }
            // The Bag layer's money display is refreshed only if that layer is open.
            BagLayer bLayer = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
            if(bLayer != null) {
                bLayer.ShowMoney();
            }
        }
        // The stone change arrives as a short while the new total is an int; a change of -20
        // prints a loss of 20.
        short _addHomeXianshi = (short)actionResult["valXianStore"];
        if(_addHomeXianshi != 0) {
            global.Xianshi = (int)actionResult["xianStore"];
            if(_addHomeXianshi > 0) {
                string text = useEnglish ? string.Format("Got {0} Immortal Stone", _addHomeXianshi) : string.Format("获得{0}仙石", _addHomeXianshi);
                message.Add(text);
                if (string.IsNullOrEmpty(chatinfo.msg)) {
                    chatinfo.msg += text;
                }
                else {
                    chatinfo.msg += reward_split + text;
                }
            }
            else {
                string text = useEnglish ? string.Format("Lost {0} Immortal Stone", -_addHomeXianshi) : string.Format("失去{0}仙石", -_addHomeXianshi);
                message.Add(text);
                if (string.IsNullOrEmpty(chatinfo.msg)) {
                    chatinfo.msg += text;
                }
                else {
                    chatinfo.msg += reward_split + text;
                }
            }
            BagLayer bLayer = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
            if (bLayer != null) {
                bLayer.ShowMoney();
            }
        }
        int _addHomeRoleExp = (int)actionResult["varRoleExp"];
        if(_addHomeRoleExp != 0) {
            // The stored experience is replaced by the total from the reply, not added to.
            global.CurExp = (int)actionResult["RoleExp"];
            string text = useEnglish ? string.Format("Got {0} EXP", _addHomeRoleExp) : string.Format("获得{0}经验", _addHomeRoleExp);
            message.Add(text);
            if (string.IsNullOrEmpty(chatinfo.msg)) {
                chatinfo.msg += text;
            }
            else {
                chatinfo.msg += reward_split + text;
            }
        }

        // The role level is written on every reward, whether or not it changed.
        global.RoleLv = (ushort)(int)actionResult["RoleLv"];

        // Only the first pet in PetList is used.
        ActionResult[] _petList = (ActionResult[])actionResult["PetList"];
        if (_petList.Length != 0) {
            string _uuid = (string)_petList[0]["PetUUID"];
            HomePet _pet = global.FindPet(_uuid);
            // A pet unknown to the store triggers a fresh pet list request instead of any
            // messages.
            if (_pet != null) {
                _pet.exp = (int)_petList[0]["PetExp"];
                string text = useEnglish ? string.Format("You pet {0} got {1} EXP", _pet.name, (int)_petList[0]["varPetExp"]) : string.Format("你的宠物{0}获得{1}经验", _pet.name, (int)_petList[0]["varPetExp"]);
                message.Add(text);
                if (string.IsNullOrEmpty(chatinfo.msg)) {
                    chatinfo.msg += text;
                }
                else {
                    chatinfo.msg += reward_split + text;
                }
                ushort _petLevel = (ushort)(int)_petList[0]["PetLevel"];
                // The level-up line is added only if the new level exceeds the stored one, which
                // is why the stored level is set afterward.
                if (_petLevel > _pet.level) {
                    text = useEnglish ? string.Format("You pet {0} has been upgraded to level {1}", _pet.name, _petLevel) : string.Format("你的宠物{0}升到{1}级了", _pet.name, _petLevel);
                    message.Add(text);
                    chatinfo.msg += reward_split + text;
                }
                _pet.level = _petLevel;
                global.RefreshPetListInfo();
            }
            else {
                PetEnc.GetPetList("");
            }
        }

        // Messages, sound and the chat entry are bundled into one action so they can be delayed
        // while a Battle layer exists; the store changes above are already applied.
        Action action = () => {
            if (needPlaySound) {
                AudioManager.PlayAudio("Sound/Game/xianbi", false);
            }
            foreach (var item in message) {
                GameBase.Msg(item);
            }
            ChatJyLayer jyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            // The chat time is taken when the action runs, so a deferred entry gets the time after
            // the battle.
            chatinfo.dateTime = DateTime.Now;
            // An empty summary adds no chat entry.
            if (jyLayer != null && !string.IsNullOrEmpty(chatinfo.msg)) {
                jyLayer.AddSystemChat(chatinfo);
            }
        };
        Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
        if (battle != null) {
            battle.AddCallbackAtEnd(action);
        }
        else {
            action();
        }
    }


    /// <summary>
    /// 获得日常指引家园任务列表
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnScheduleList(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("获取日程指引列表失败");
            return;
        }
        ActionResult[] _taskItemList = (ActionResult[])actionResult["TaskItemInfo"];
        // Completion counts are keyed by task type; if a type appears twice, the later count
        // overwrites the earlier one.
        Dictionary<ushort,ushort> completionTimesDic = new Dictionary<ushort, ushort>();
        for (int i = 0; i < _taskItemList.Length; i++) {
            ushort taskType = (ushort)_taskItemList[i]["TaskType"];
            ushort currentNum = (ushort)_taskItemList[i]["TaskNum"];
            completionTimesDic[taskType] = currentNum;
        }
        // The scalar fields are unboxed as byte before the scene check, so the open-layer path and
        // the load path both see the same values.
        byte actValue = (byte)actionResult["ActValue"];
        byte actReward = (byte)actionResult["ActReward"];
        byte map7BossNum = (byte)actionResult["map7BossNum"];
        byte map8BossNum = (byte)actionResult["map8BossNum"];
        byte map9BossNum = (byte)actionResult["map9BossNum"];
        byte map10BossNum = (byte)actionResult["map10BossNum"];
        byte xukongBossNum = (byte)actionResult["xukongBossNum"];
        ScheduleLayer scheduleLayer = GameEnvironment.GetInstance.GetSceneLayerController<ScheduleLayer>("Schedule");
        if (scheduleLayer != null) {
            scheduleLayer.UpdatePanel(completionTimesDic, actValue, actReward, map7BossNum, map8BossNum, map9BossNum, map10BossNum, xukongBossNum);
        }
        else {
            // The callback captures the dictionary and values and applies them once Schedule
            // loads.
            GameEnvironment.GetInstance.LoadScene("Schedule", false, false, delegate (GameObject uiLayer) {
                uiLayer.GetComponent<ScheduleLayer>().UpdatePanel(completionTimesDic, actValue, actReward, map7BossNum, map8BossNum, map9BossNum, map10BossNum, xukongBossNum);
            }, false);
        }
    }
}

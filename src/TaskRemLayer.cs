/*
 * Shows the main tasks already passed, with ids from 10001 up to but excluding
 * Fairyland.MainTaskId, each numbered from 1 and shown with its description. Clicking a row
 * replays that task's NPC dialogue voices one after another, choosing boy or girl voices by
 * MyRole. The gesture menu speaks each entry and activates a row's button by its ScrollItem name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskRemLayer : GameBase
{
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Task", false);
    }

    List<int> mainTaskIdList = new List<int>();

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        // With MainTaskId 10005 this yields 10001 to 10004, four rows; at 10001 or below the list
        // is empty.
        for (int i = 10001; i < Global.GetInstance.Fairyland.MainTaskId; i++)
        {
            mainTaskIdList.Add(i);
        }
        UIWarpContent warpContent = transform.Find("Bg/TaskList/Viewport").GetComponent<UIWarpContent>();
        warpContent.onInitializeItem = (GameObject go, int dataIndex) =>
        {
            var taskId = mainTaskIdList[dataIndex];
            go.transform.Find("Name").GetComponent<Text>().text = (dataIndex + 1).ToString() + " " + JYTaskData.GetInstance.GetTaskName(taskId);
            go.transform.Find("Describe").GetComponent<Text>().text = JYTaskData.GetInstance.GetTaskDes(taskId);
            go.GetComponent<Button>().onClick.RemoveAllListeners();
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                var talkIdList = NpcDialogueData.GetInstance.GetIdList(JYTaskData.GetInstance.GetNpcDialog(taskId));
                List<System.Action> callBackList = new List<System.Action>();
                // Built backwards with Insert(0, ...) so that callBackList[k] plays talkIdList[k].
                // Each callback calls the next one once its voice finishes without being stopped,
                // which plays the lines in dialogue order.
                for (int i = talkIdList.Count - 1; i >= 0; i--)
                {
                    int end = i;
                    int index = talkIdList[end];
                    string voice = null;
                    // An odd MyRole picks the boy voice, and an even one picks the girl voice.
                    if (Global.GetInstance.Fairyland.MyRole % 2 == 1)
                    {
                        voice = NpcDialogueData.GetInstance.GetVoiceBoy(index);
                    }
                    else
                    {
                        voice = NpcDialogueData.GetInstance.GetVoiceGirl(index);
                    }
                    callBackList.Insert(0, () =>
                    {
                        // A value of "0" means this line has no voice, so the chain moves straight
                        // on to the next entry.
                        if (voice != "0")
                        {
                            AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", voice), true, RoleController.GetInstance.transform, 1000, (stop) =>
                            {
                                if (stop)
                                {
                                    // A stopped playback ends the chain here.
                                    return;
                                }
                                if (end < talkIdList.Count - 1)
                                {
                                    callBackList[++end]();
                                }
                            });
                        }
                        else
                        {
                            if (end < talkIdList.Count - 1)
                            {
                                callBackList[++end]();
                            }
                        }
                    });
                }
                // Stops any earlier playback under the same 1000 that PlayAudio uses here, then
                // starts the chain at the first line.
                AudioManager.StopAudio(1000);
                callBackList[0]();
            });

        };
        warpContent.Init(mainTaskIdList.Count);
    }

    public override void Destroy()
    {
        // Stops the dialogue voices when the layer closes.
        AudioManager.StopAudio(1000);
    }
    public override void AddComponentTts()
    {
        // With no tasks, a single announcement element takes the place of the list.
        if (mainTaskIdList.Count == 0)
        {
            CreateMainMenuElement("任务回忆列表为空","The quest memories list is empty");
            return;
        }
        var mainMenuId = CreateMainDynamicElement("任务回忆","Quest Memories", (param) =>
          {

              if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
              {
                  var id = mainTaskIdList[param.Index];
                  PlatformAdaptManage.GetInstance.PlayTextSound((param.Index + 1).ToString() + "，" + JYTaskData.GetInstance.GetTaskName(id) + "，" + GlobalMethod.GetRichTextString(JYTaskData.GetInstance.GetTaskDes(id)), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
              }
              else if (param.Type == ActionCallBackUpdate.Update_cb_function)
              {
                  // Activates the row through its scene name, ScrollItem plus the index, which
                  // runs the same dialogue replay as a touch.
                  transform.Find("Bg/TaskList/Viewport/Content/ScrollItem" + param.Index).GetComponent<Button>().onClick.Invoke();
              }
              else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
              {
                  // Closes the layer.
                  Destroy(gameObject);
              }
          }, mainTaskIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null,
          transform.Find("Bg/TaskList/Viewport").GetComponent<UIWarpContent>());
        JumpToLayer(mainMenuId, 0);

    }

}

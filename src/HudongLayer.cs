/*
 * Lets the player send one of thirty preset interaction messages about a named target to the team,
 * faction or world chat. Rows show the localized text of ids 1 to 30, and the channel toggles set
 * which channel a send uses, with team as the default. OnSendHudong sends "id:target" as an
 * interaction chat message and closes the layer, but leaves it open with a notice when the player
 * has no team or faction. The spoken menu offers the same channel toggles and message list.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 互动界面
/// </summary>
public class HudongLayer : GameBase
{

    /// <summary>
    /// Ids 1 to 30, filled in Init; list rows and spoken items index into it.
    /// </summary>
    List<ushort> hudongIdList = new List<ushort>();

    UIWarpContent hudongListUIWrapContent;

    /// <summary>
    /// Set by SetTarget; it becomes the part after the colon in each sent message.
    /// </summary>
    private string targetName;
    /// <summary>
    /// 0 is team, 1 faction, 2 world; it changes only when a toggle turns on.
    /// </summary>
    private byte channel = 0;

    public override void Init()
    {
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() =>
        {

            Destroy(gameObject);
        });


        for (ushort i = 1; i <=30; i++)
        {
            hudongIdList.Add(i);
        }

        hudongListUIWrapContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();

        hudongListUIWrapContent.onInitializeItem = OnInitializeItem;

        hudongListUIWrapContent.Init(hudongIdList.Count, 0);




        //频道
        transform.Find("Bg/channel/team").GetComponent<Toggle>().onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                channel = 0;
            }
        });
        transform.Find("Bg/channel/gang").GetComponent<Toggle>().onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                channel = 1;
            }
        });
        transform.Find("Bg/channel/world").GetComponent<Toggle>().onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                channel = 2;
            }
        });
    }

    /// <summary>
    /// Stores the target and titles the panel with it in the current language.
    /// </summary>
    public void SetTarget(string targetName)
    {
        this.targetName = targetName;

        if(PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Title").GetComponent<Text>().text = "Interact with " + targetName;
        }
        else
        {
            transform.Find("Bg/Title").GetComponent<Text>().text = "与" + targetName + "互动";
        }

    }



    void OnInitializeItem(UnityEngine.GameObject go, int dataIndex)
    {
        ushort id = hudongIdList[dataIndex];

        go.transform.Find("Name").GetComponent<Text>().text = LanguageData.GetInstance.GetHudong(id);

        // Rows are reused, so old listeners are cleared to leave one send per click.
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(() => OnSendHudong(id));


    }

    void OnSendHudong(ushort id)
    {
        // Id 5 with target T gives "5:T".
        string msgStr = id.ToString() + ":" + targetName;

        if (channel == 0)
        {
            // A failed check returns before Destroy, which leaves the layer open so another
            // channel can be chosen.
            if (Global.GetInstance.Fairyland.IsInTeam)
            {
                ChatEnc.SendTeamMessage(msgStr, (byte)ChatType.HuDong);
            }
            else
            {
                Msg("你不在队伍中", "You are not in the team");
                return;
            }
        }
        else if (channel == 1)
        {
            if (Global.GetInstance.Fairyland.factionName != null)
            {
                ChatEnc.SendFactionMessage(msgStr, (byte)ChatType.HuDong);
            }
            else
            {
                Msg("你没有帮派", "You are not in a faction");
                return;
            }
        }
        else if (channel == 2)
        {
            ChatEnc.SendWorldMessage(msgStr, (byte)ChatType.HuDong);
        }

        Destroy(gameObject);
    }

    #region 无障碍

    public override void AddComponentTts()
    {

        CreateMainMenuElement("发送到队伍", "Send to Team", UIObject: transform.Find("Bg/channel/team").GetComponent<Toggle>());
        CreateMainMenuElement("发送到帮派", "Send to Faction", UIObject: transform.Find("Bg/channel/gang").GetComponent<Toggle>());
        CreateMainMenuElement("发送到世界", "Send to World", UIObject: transform.Find("Bg/channel/world").GetComponent<Toggle>());


        CreateMainDynamicElement("互动消息", "Interaction Message",
                  param => {

                      // The id is read before the type check, so it is read for every callback
                      // type.
                      ushort id = hudongIdList[param.Index];

                      if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                      {

                          PlatformAdaptManage.GetInstance.PlayTextSound(LanguageData.GetInstance.GetHudong(id), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);


                      }
                      else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                      {

                          OnSendHudong(id);


                      }

                  }, hudongIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,
            null, null, hudongListUIWrapContent);

    }


    #endregion


}

/*
 * Runs a chat panel with seven channels (broadcast, private, team, faction, cross-server/map,
 * world and system), driven by toggles, touch gestures, keys and spoken text. Incoming messages
 * enter through the Add*Chat methods. Each one inserts the newest item at index 0 of its channel
 * list, trims that list to a cap, and tells the matching UIWarpContent to add or delete rows while
 * keeping the scroll position. AddTts registers the same lists as dynamic menu elements. Their
 * callbacks read items aloud and record curChatInfo, curType and curValue, which the Space key,
 * the two-finger gesture and the Delete key then act on. Private conversations are loaded from and
 * saved to a protobuf file per role. Initi must run before any Add* call, because it creates the
 * lists, the wrap contents and the menu ids.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using ProtoBuf;
using System.IO;

public class ChatJyLayer : GameBase
{
    [SerializeField]
    Button closeButton;
    [SerializeField]
    Toggle mapToggle;
    [SerializeField]
    Toggle teamToggle;
    [SerializeField]
    Toggle factionToggle;
    [SerializeField]
    Toggle worldToggle;
    [SerializeField]
    Toggle privateToggle;
    [SerializeField]
    Toggle broadToggle;
    [SerializeField]
    Toggle systemToggle;
    [SerializeField]
    InputField chatInputField;
    [SerializeField]
    Button sendButton;
    [SerializeField]
    Button presetButton;

    [SerializeField]
    Button toVoiceButton;
    [SerializeField]
    Button toTextButton;
    /// <summary>
    /// Press, release, exit and enter on this element drive voice recording. Initi wires these
    /// pointer events so that a press starts recording and a release sends or cancels.
    /// </summary>
    [SerializeField]
    EXUI recordVoice;
    /// <summary>
    /// The label text doubles as recording state. OnStopRecordVoice sends when it reads "release to
    /// send" in either language and cancels otherwise. FingerDownII starts recording only when it
    /// reads "hold to speak". Changing these strings means changing every comparison that reads
    /// them.
    /// </summary>
    [SerializeField]
    Text recordText;
    /// <summary>
    /// Whether this button is active marks whether a private conversation body is open.
    /// OnPrivateToggle and FingerDown read it to choose between the body view and the head list.
    /// </summary>
    [SerializeField]
    Button backBtn;

    /// <summary>
    /// Holds the private partner's role id, or 0 when none is chosen. The send, record and
    /// finger-up paths treat any value below 10 as "no partner selected". The back button resets it
    /// to 0.
    /// </summary>
    int currentPrivateUserId;

    /// <summary>
    /// Each channel list holds the newest message at index 0. The matching UIWarpContent row index
    /// and the dynamic menu element index are positions in the same list, so both must be updated
    /// together with the list.
    /// </summary>
    List<ChatInfo> broadChatList;
    /// <summary>
    /// Deserialized in Initi from a file named after the role id. Its chatDict lists are shared by
    /// reference with PrivateChatInfo.chatList, so adding a message to a session also changes what
    /// AddPrivateChat(ChatInfo) later saves.
    /// </summary>
    public PrivateChatData privateChatData;
    /// <summary>
    /// Holds one entry per private partner, newest first. It feeds the head list rows and the
    /// privateChannelMenuId element. Partners are matched by senderID, so an id appears at most
    /// once when it is added through the AddPrivateChat methods.
    /// </summary>
    public List<PrivateChatInfo> privateChatList;
    public List<ChatInfo> teamChatList;
    public List<ChatInfo> factionChatList;
    /// <summary>
    /// A copy of the open partner's chatList, refilled whenever a conversation is opened. It feeds
    /// the privateChannelBodyMenuId element. The body rows themselves are bound from
    /// privateChatList, so both must stay in the same order.
    /// </summary>
    List<ChatInfo> privateBodyList;
    public List<ChatInfo> mapChatList;
    public List<ChatInfo> worldChatList;
    List<ChatInfo> systemChatList;

    /// <summary>
    /// Set in InitChatList from fixed paths under Bg/&lt;channel&gt;Layer. Each one's
    /// onInitializeItem binds a row GameObject to a data index in the matching list.
    /// </summary>
    UIWarpContent broadChatListUIWrapContent;
    UIWarpContent privateChatHeadListUIWrapContent;
    UIWarpContent privateChatBodyListUIWrapContent;
    UIWarpContent teamChatListUIWrapContent;
    UIWarpContent factionChatListUIWrapContent;
    UIWarpContent mapChatListUIWrapContent;
    UIWarpContent worldChatListUIWrapContent;
    UIWarpContent systemChatListUIWrapContent;

    /// <summary>
    /// Ids returned by CreateMainDynamicElement in AddTts. They are used with JumpToLayer,
    /// SetCurrentSound, GetCurrentSound and IsFocusBelongToParent on Screen_PartI. They stay 0
    /// until AddTts runs.
    /// </summary>
    int broadChannelMenuId;
    int privateChannelMenuId;
    int teamChannelMenuId;
    int factionChannelMenuId;
    int privateChannelBodyMenuId;
    int mapChannelMenuId;
    int worldChannelMenuId;
    int systemChannelMenuId;

    /// <summary>
    /// The numeric values are not used for the Screen_PartII menu positions; those come from the
    /// order of registration in AddTts. none is the default argument of ShowChatLayer and means
    /// "keep the current channel".
    /// </summary>
    public enum ChatChannelEnum
    {
        broadchat = 0,
        privatechat = 1,
        teamchat = 2,
        factionchat = 3,
        mapchat = 4,
        worldchat = 5,
        systemchat = 6,
        none = 7,
    }

    public ChatJyLayer()
        : base(ScreenAreaSpiltType.SAAT_Two)
    { }

    /// <summary>
    /// Performs one-time setup. It hides the panel, starts voice update notification, wires every
    /// button, toggle and pointer event, loads the saved private history, and then builds the lists
    /// and menu elements.
    /// </summary>
    public void Initi()
    {
        gameObject.SetActive(false);
        GameEnvironment.GetInstance.StartGameVoiceUpdateNotivy();
        // Closing through the button also clears IsInInput, so input-mode checks elsewhere
        // (FingerDownII, WithDraw, Space) do not stay blocked after the panel is hidden. CloseChat
        // does not do this.
        closeButton.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            RemoveGesturesListener(this);
            PlatformAdaptManage.GetInstance.IsInInput = false;
        });
        broadToggle.onValueChanged.AddListener(OnBroadToggle);
        privateToggle.onValueChanged.AddListener(OnPrivateToggle);
        teamToggle.onValueChanged.AddListener(OnTeamToggle);
        factionToggle.onValueChanged.AddListener(OnFactionToggle);
        mapToggle.onValueChanged.AddListener(OnMapToggle);
        worldToggle.onValueChanged.AddListener(OnWorldToggle);
        systemToggle.onValueChanged.AddListener(OnSystemToggle);
        sendButton.onClick.AddListener(OnSendButtonClick);
        presetButton.onClick.AddListener(OnPresetButtonClick);
        toVoiceButton.onClick.AddListener(OnToVoiceButtonClick);
        toTextButton.onClick.AddListener(OnToTextButtonClick);
        // Starting a recording sets the label to "release to send". The exit and enter handlers
        // below flip it between send and cancel, and the pointer-up handler acts on whatever the
        // label says at release.
        recordVoice.onPointerDown.AddListener(() =>
        {
            OnStartRecordVoice();
        });
        recordVoice.onPointerUp.AddListener(OnStopRecordVoice);
        // Dragging off the record element while holding switches to "release to cancel", but only
        // when a recording is pending. An idle "hold to speak" label is left untouched.
        recordVoice.onPointerExit.AddListener(() =>
        {
            if (recordText.text == "松开发送" || recordText.text == "Release to send")
            {
                recordText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Release to cancel" : "松开取消";
            }
        });
        // Moving back onto the element restores "release to send", but only when the label
        // currently reads cancel. Without this check, re-entering would arm a send that was never
        // started.
        recordVoice.onPointerEnter.AddListener(() =>
        {
            if (recordText.text == "松开取消" || recordText.text == "Release to cancel")
            {
                recordText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Release to send" : "松开发送";
            }
        });
        // OpenOrCreate with read access creates an empty file for a new role instead of throwing.
        // The file path is PrivateChatDir followed by the role id, so each role keeps separate
        // history.
        FileStream fileStream = new FileStream(PrivateChatDir + Global.GetInstance.Fairyland.RoleId.ToString(), FileMode.OpenOrCreate, FileAccess.Read);
        // Any deserialization failure falls back to an empty PrivateChatData, so a bad file costs
        // the history but not the panel. The stream is closed after either outcome.
        try
        {
            privateChatData = Serializer.Deserialize<PrivateChatData>(fileStream);
        }
        catch
        {
            privateChatData = new PrivateChatData();
        }
        fileStream.Close();

        // The order matters. InitChatList must create the lists and wrap contents first, because
        // AddTts passes both into CreateMainDynamicElement. Reversing the two calls would register
        // null lists and null UI objects.
        InitChatList();
        AddTts();

        // Ending input in the field (the platform's submit event) runs the same send path as the
        // send button.
        PlatformAdaptManage.GetInstance.SetInputEndEvent(chatInputField, OnSendButtonClick);
    }

    /// <summary>
    /// Undoes the voice notification started in Initi and stops any voice file that is still
    /// playing.
    /// </summary>
    public override void Destroy()
    {
        GameEnvironment.GetInstance.StopGameVoiceUpdateNotivy();
        GME.QAVPTT.GetInstance().StopPlayFile();
    }

    /// <summary>
    /// Registers gesture handling each time the panel becomes active. The close button and
    /// CloseChat remove it again.
    /// </summary>
    private void OnEnable()
    {
        AddGesturesListener(this);
    }

    private void OnDisable()
    {
       
    }


    /// <summary>
    /// Only the call with isOn true acts; the false call for the toggle being switched off is
    /// ignored. The Screen_PartII positions passed to SetCurrentSound follow the registration order
    /// in AddTts: team 0, faction 1, world 2, cross-server 3, private 4, broadcast 5 and system 6.
    /// Broadcast therefore uses 5.
    /// </summary>
    public void OnBroadToggle(bool isOn)
    {
        if (isOn)
        {
            // chatChannel and chatChannelName are read later by OnSendButtonClick,
            // OnStartRecordVoice, FingerUpII and the spoken announcement in ShowChatLayer.
            chatChannel = ChatChannelEnum.broadchat;
            chatChannelName = PlatformAdaptManage.GetInstance.UseEnglish ? "Broadcast" : "广播";
            SetCurrentSound(0, 5, ScreenArea.Screen_PartII);
            JumpToLayer(broadChannelMenuId, -1, ScreenArea.Screen_PartI);
            PlatformAdaptManage.GetInstance.PlayTextSound("广播频道", "Broadcast Channel");
        }
    }

    /// <summary>
    /// Private uses position 4. If a conversation body is open (backBtn active), focus goes to the
    /// message element; otherwise it goes to the session list.
    /// </summary>
    public void OnPrivateToggle(bool isOn)
    {
        if (isOn)
        {
            chatChannel = ChatChannelEnum.privatechat;
            chatChannelName = PlatformAdaptManage.GetInstance.UseEnglish ? "Private" : "私聊";
            SetCurrentSound(0, 4, ScreenArea.Screen_PartII);
            if (backBtn.gameObject.activeInHierarchy)
            {
                JumpToLayer(privateChannelBodyMenuId, -1, ScreenArea.Screen_PartI);
            }
            else
            {
                JumpToLayer(privateChannelMenuId, -1, ScreenArea.Screen_PartI);
            }
            // Clearing the focused message makes WithDraw return early until an item in the new
            // channel is read, so Delete cannot act on a message from the previous channel.
            curChatInfo = null;
        }
    }


    /// <summary>
    /// Team uses Screen_PartII position 0, the first entry registered in AddTts and the default
    /// channel.
    /// </summary>
    public void OnTeamToggle(bool isOn)
    {
        if (isOn)
        {
            chatChannel = ChatChannelEnum.teamchat;
            chatChannelName = PlatformAdaptManage.GetInstance.UseEnglish ? "Team" : "队伍";
            SetCurrentSound(0, 0, ScreenArea.Screen_PartII);
			JumpToLayer(teamChannelMenuId, -1, ScreenArea.Screen_PartI);
            PlatformAdaptManage.GetInstance.PlayTextSound("队伍频道", "Team Channel");
            curChatInfo = null;
        }
    }

    /// <summary>
    /// Faction uses position 1.
    /// </summary>
    public void OnFactionToggle(bool isOn)
    {
        if (isOn)
        {
            chatChannel = ChatChannelEnum.factionchat;
            chatChannelName = PlatformAdaptManage.GetInstance.UseEnglish ? "Faction" : "帮派";
            SetCurrentSound(0, 1, ScreenArea.Screen_PartII);
            JumpToLayer(factionChannelMenuId, -1, ScreenArea.Screen_PartI);
            PlatformAdaptManage.GetInstance.PlayTextSound("帮派频道", "Gang Channel");
            curChatInfo = null;
        }
    }

    /// <summary>
    /// Cross-server uses position 3. It is backed by mapChatList and is sent through
    /// SendNearbyMessage.
    /// </summary>
    public void OnMapToggle(bool isOn)
    {
        if (isOn)
        {
            chatChannel = ChatChannelEnum.mapchat;
            chatChannelName = PlatformAdaptManage.GetInstance.UseEnglish ? "Cross-Server" : "跨服";
            SetCurrentSound(0, 3, ScreenArea.Screen_PartII);
            JumpToLayer(mapChannelMenuId, -1, ScreenArea.Screen_PartI);
            PlatformAdaptManage.GetInstance.PlayTextSound("跨服频道", "Cross-Server Channel");
            curChatInfo = null;
        }
    }

    /// <summary>
    /// World uses position 2.
    /// </summary>
    public void OnWorldToggle(bool isOn)
    {
        if (isOn)
        {
            chatChannel = ChatChannelEnum.worldchat;
            chatChannelName = PlatformAdaptManage.GetInstance.UseEnglish ? "World" : "世界";
            SetCurrentSound(0, 2, ScreenArea.Screen_PartII);
            JumpToLayer(worldChannelMenuId, -1, ScreenArea.Screen_PartI);
            PlatformAdaptManage.GetInstance.PlayTextSound("世界频道", "World Channel");
            curChatInfo = null;
        }
    }

    /// <summary>
    /// System uses position 6. OnSendButtonClick's default branch refuses to send from this
    /// channel.
    /// </summary>
    public void OnSystemToggle(bool isOn)
    {
        if (isOn)
        {
            chatChannel = ChatChannelEnum.systemchat;
            chatChannelName = PlatformAdaptManage.GetInstance.UseEnglish ? "System" : "系统";
            SetCurrentSound(0, 6, ScreenArea.Screen_PartII);
            JumpToLayer(systemChannelMenuId, -1, ScreenArea.Screen_PartI);
            PlatformAdaptManage.GetInstance.PlayTextSound("系统频道", "System Channel");
            curChatInfo = null;
        }
    }
		
    /// <summary>
    /// Creates the lists and binds the wrap contents to their row callbacks. It must run before any
    /// Add*Chat call or AddTts.
    /// </summary>
    void InitChatList()
    {
        // The back button closes an open private conversation. It restores the toggle label, swaps
        // the body scroll view for the head scroll view, hides itself, resets the partner id to 0
        // and moves focus to the session list. FingerDown and the body element's down action reuse
        // it by invoking onClick.
        backBtn.onClick.AddListener(() =>
        {
            privateToggle.transform.Find("Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Private" : "私聊";
            privateChatBodyListUIWrapContent.transform.parent.gameObject.SetActive(false);
            privateChatHeadListUIWrapContent.transform.parent.gameObject.SetActive(true);
            backBtn.gameObject.SetActive(false);
            currentPrivateUserId = 0;
            JumpToLayer(privateChannelMenuId, -1, ScreenArea.Screen_PartI);
        });

        broadChatList = new List<ChatInfo>();
        privateChatList = new List<PrivateChatInfo>();
        teamChatList = new List<ChatInfo>();
        factionChatList = new List<ChatInfo>();
        privateBodyList = new List<ChatInfo>();
        mapChatList = new List<ChatInfo>();
        worldChatList = new List<ChatInfo>();
        systemChatList = new List<ChatInfo>();

        // Each Find uses a fixed hierarchy path, so renaming a layer in the prefab makes
        // GetComponent throw here.
        broadChatListUIWrapContent = transform.Find("Bg/broadLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        broadChatListUIWrapContent.onInitializeItem = OnInitializeBroadChatListItem;

        privateChatHeadListUIWrapContent = transform.Find("Bg/privateLayer/HeadScrollView/Viewport").GetComponent<UIWarpContent>();
        privateChatHeadListUIWrapContent.onInitializeItem = OnInitializePrivateChatHeadListItem;

        privateChatBodyListUIWrapContent = transform.Find("Bg/privateLayer/BodyScrollView/Viewport").GetComponent<UIWarpContent>();
        privateChatBodyListUIWrapContent.onInitializeItem = OnInitializePrivateChatBodyListItem;

        teamChatListUIWrapContent = transform.Find("Bg/teamLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        teamChatListUIWrapContent.onInitializeItem = OnInitializeTeamChatListItem;

        factionChatListUIWrapContent = transform.Find("Bg/factionLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        factionChatListUIWrapContent.onInitializeItem = OnInitializeFactionChatListItem;

        mapChatListUIWrapContent = transform.Find("Bg/mapLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        mapChatListUIWrapContent.onInitializeItem = OnInitializeMapChatListItem;

        worldChatListUIWrapContent = transform.Find("Bg/worldLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        worldChatListUIWrapContent.onInitializeItem = OnInitializeWorldChatListItem;

        systemChatListUIWrapContent = transform.Find("Bg/systemLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        systemChatListUIWrapContent.onInitializeItem = OnInitializeSystemChatListItem;
    }

    /// <summary>
    /// Fills a broadcast row from broadChatList[dataIndex]. Rows are bound repeatedly, so every
    /// button has its old listeners removed before a new one is added.
    /// </summary>
    void OnInitializeBroadChatListItem(GameObject go, int dataIndex)
    {
        ChatInfo chatInfo = broadChatList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = chatInfo.senderName;
        if (!chatInfo.bIsVoice)
        {
            //处理包含@BGM的消息
            if (chatInfo.msg.Contains("@BGM"))
            {
                // The message is cut at the last "@BGM" marker. For example, "Hello@BGMtrack"
                // shows "Hello". The broadcast menu element speaks the same cut text.
                int index = chatInfo.msg.LastIndexOf("@BGM");
                string tipMsg = chatInfo.msg.Remove(index);
                go.transform.Find("Msg").GetComponent<Text>().text = tipMsg;
            }
            else
            {
                go.transform.Find("Msg").GetComponent<Text>().text = chatInfo.msg;
            }
            // The length test uses the raw message, including any marker text. The size is only
            // ever set to 16 here, never set back.
            if (chatInfo.msg.Length > 50)
            {
                go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
            }
        }
        // Only non-system senders (id not 0) other than the player get a row click that requests
        // role info.
        go.transform.Find("Time").GetComponent<Text>().text = chatInfo.dateTimeLocal.ToString("HH:mm:ss");
        if (chatInfo.senderId != 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
        {
			Button button = go.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
            {
				ChatEnc.ReqRoleInfo(chatInfo.senderId);
            });	
        }

        // The Voice and Link children are shown according to the message flags. The else-if chain
        // below wires only the first matching feature.
        go.transform.Find("Voice").gameObject.SetActive(chatInfo.bIsVoice);
        go.transform.Find("Link").gameObject.SetActive(chatInfo.bIsAttr);
        if (chatInfo.bIsVoice)
        {
			Button button = go.transform.Find("Voice").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
			});
        }
        else if (chatInfo.bIsRedPaper)
        {
            // A red-packet message replaces the row text with a fixed notice, overriding the text
            // set above.
            go.transform.Find("Msg").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Sent a red packet" : "发送了一个红包";
            
        }
        else if (chatInfo.bIsAttr)
        {
			Button button = go.transform.Find("Link").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                CreateRoleEnc.ViewPlayerAttr(chatInfo.senderId);
            });
        }
    }

    /// <summary>
    /// Fills a session row. The GameObject is renamed to the partner id so that AddPrivateChat and
    /// the session menu element can find this row by name and invoke its click.
    /// </summary>
    void OnInitializePrivateChatHeadListItem(GameObject go, int dataIndex)
    {
        PrivateChatInfo chatInfo = privateChatList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = chatInfo.senderName;

        // The face sprite loads asynchronously from Icon/JyRole, keyed by faceID. The callback
        // writes into whichever object this row is when the load finishes.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", chatInfo.faceID.ToString(), (obj) =>
        {
            go.transform.Find("Bg/PicImage").GetComponent<Image>().sprite = (Sprite)obj;
        });
        go.name = chatInfo.senderID.ToString();
        // chatList[0] is the newest message, because messages are inserted at index 0. An empty
        // session shows an empty preview.
        if (chatInfo.chatList.Count > 0)
        {
            ChatInfo newChat = chatInfo.chatList[0];
            if (newChat.bIsVoice)
            {
                go.transform.Find("Msg").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Sent a voice message" : "发送了一条语音消息";
            }
            else
            {
                go.transform.Find("Msg").GetComponent<Text>().text = newChat.msg;
            }
        }
        else
        {
            go.transform.Find("Msg").GetComponent<Text>().text = "";
        }

        Button button = go.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        // Opening a session sets the current partner and resizes the body list to that partner's
        // message count. It copies the messages into privateBodyList for the menu element, swaps
        // the views, puts the partner's name on the private toggle, shows the back button and
        // moves focus to the message element.
        button.onClick.AddListener(() =>
        {
            currentPrivateUserId = chatInfo.senderID;
            privateChatBodyListUIWrapContent.ClearAll();
            // chatIndex stays 0 if no session matches, so the body falls back to the first
            // session's messages.
            ushort chatIndex = 0;
            for (ushort i = 0; i < privateChatList.Count; i++)
            {
                if (privateChatList[i].senderID == currentPrivateUserId)
                {
                    chatIndex = i;
                    privateChatBodyListUIWrapContent.Init(privateChatList[i].chatList.Count, 0);
                }
            }

            privateBodyList.Clear();

            List<ChatInfo> tempchatList = privateChatList[chatIndex].chatList;
            for (ushort j = 0; j < tempchatList.Count; j++)
            {
                privateBodyList.Add(tempchatList[j]);
            }

            privateChatHeadListUIWrapContent.transform.parent.gameObject.SetActive(false);
            privateChatBodyListUIWrapContent.transform.parent.gameObject.SetActive(true);
            privateToggle.transform.Find("Text").GetComponent<Text>().text = chatInfo.senderName;
            backBtn.gameObject.SetActive(true);

            JumpToLayer(privateChannelBodyMenuId, -1, ScreenArea.Screen_PartI);
        });

        Button buttoninfo = go.transform.Find("Detail").GetComponent<Button>();
        buttoninfo.onClick.RemoveAllListeners();
        buttoninfo.onClick.AddListener(() =>
        {
            ChatEnc.ReqRoleInfo(chatInfo.senderID);
        });
    }

    /// <summary>
    /// Reads from the current partner's chatList rather than privateBodyList. If no session
    /// matches, a blank ChatInfo is bound so the row still renders.
    /// </summary>
    void OnInitializePrivateChatBodyListItem(GameObject go, int dataIndex)
    {
        ChatInfo chatInfo = null;
        for (ushort j = 0; j < privateChatList.Count; j++)
        {
            if (privateChatList[j].senderID == currentPrivateUserId)
            {
                chatInfo = privateChatList[j].chatList[dataIndex];
                break;
            }
        }
        if (chatInfo == null)
        {
            chatInfo = new ChatInfo();
        }
        go.transform.Find("Name").GetComponent<Text>().text = chatInfo.senderName;
        if (!chatInfo.bIsVoice)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = chatInfo.msg;
            if (chatInfo.msg.Length > 50)
            {
                go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
            }
        }
        go.transform.Find("Time").GetComponent<Text>().text = chatInfo.dateTimeLocal.ToString("HH:mm:ss");

		Button button = go.transform.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        // Messages the player sent also carry the partner's id as senderId (see
        // OnSendButtonClick), so privateIsSelf is what separates the partner's messages, which are
        // the only ones that request role info.
        if (chatInfo.senderId == currentPrivateUserId && !chatInfo.privateIsSelf)
        {	
            button.onClick.AddListener(() =>
            {
                ChatEnc.ReqRoleInfo(chatInfo.senderId);
            });
        }

        go.transform.Find("Voice").gameObject.SetActive(chatInfo.bIsVoice);
        go.transform.Find("Link").gameObject.SetActive(chatInfo.bIsAttr);
        if (chatInfo.bIsVoice)
        {
			Button buttonvoice = go.transform.Find("Voice").GetComponent<Button>();
			buttonvoice.onClick.RemoveAllListeners();
			buttonvoice.onClick.AddListener(() =>
			{
				GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
			});
        }
        else if (chatInfo.bIsAttr)
        {
			Button buttonattr = go.transform.Find("Link").GetComponent<Button>();
			buttonattr.onClick.RemoveAllListeners();
			buttonattr.onClick.AddListener(() =>
			{
                // A self-sent attribute link opens the player's own attributes, because senderId
                // here is the partner's id.
                if (chatInfo.privateIsSelf)
                {
                    CreateRoleEnc.ViewPlayerAttr(Global.GetInstance.Fairyland.RoleId);
                }
                else
                {
                    CreateRoleEnc.ViewPlayerAttr(chatInfo.senderId);
                }
			});
        }
    }

    /// <summary>
    /// Fills a team row. Messages flagged bIsHudong show no name.
    /// </summary>
    void OnInitializeTeamChatListItem(GameObject go, int dataIndex)
    {
        ChatInfo chatInfo = teamChatList[dataIndex];
        if (!chatInfo.bIsHudong)
        {
            go.transform.Find("Name").GetComponent<Text>().text = chatInfo.senderName;
        }
        else
        {
            go.transform.Find("Name").GetComponent<Text>().text = string.Empty;
        }
        if (!chatInfo.bIsVoice)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = chatInfo.msg;
            if (chatInfo.msg.Length > 50)
            {
                go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
            }
        }
        // For voice messages this still shrinks the Msg text when the stored msg (the voice file
        // reference) is over 50 characters.
        if (chatInfo.msg.Length > 50)
        {
			go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
        }
        go.transform.Find("Time").GetComponent<Text>().text = chatInfo.dateTimeLocal.ToString("HH:mm:ss");
        if (chatInfo.senderId != 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
        {
			Button button = go.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
            {
				ChatEnc.ReqRoleInfo(chatInfo.senderId);
            });	
        }

        go.transform.Find("Voice").gameObject.SetActive(chatInfo.bIsVoice);
        go.transform.Find("Link").gameObject.SetActive(chatInfo.bIsAttr);
        if (chatInfo.bIsVoice)
        {
			Button button = go.transform.Find("Voice").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
			});
        }
        else if (chatInfo.bIsAttr)
        {
			Button button = go.transform.Find("Link").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
                CreateRoleEnc.ViewPlayerAttr(chatInfo.senderId);
			});
        }
        // The withdraw button appears only on the player's own messages of type 0 or 1. A
        // withdrawn message has type withdrawEnum, so a re-bind after AddTeamChat processes the
        // withdraw notice hides the button.
        if (chatInfo.senderId == Global.GetInstance.Fairyland.RoleId)
        {
            if (chatInfo.type == (byte)0 || chatInfo.type == (byte)1)
            {
                go.transform.Find("WithDraw").gameObject.SetActive(true);
                Button button = go.transform.Find("WithDraw").GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(delegate ()
                {
                    // After confirmation and the two-minute check, the original dateTime is sent
                    // as text with type withdrawEnum. AddTeamChat parses that text back to find
                    // the message by sender and exact time.
                    GameBase.CreateMakeSure("你确定要撤回此消息吗？", () =>
                    {
                        if (CheckWithDrawTime(chatInfo.dateTime))
                        {
                            ChatEnc.SendTeamMessage(chatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
                        }
                    }, null, "Are you sure you want to retract this message?");
                });
            }
            else
            {
                go.transform.Find("WithDraw").gameObject.SetActive(false);
            }
        }
        else
        {
            go.transform.Find("WithDraw").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills a faction row. Red packets and shared battles replace the text with a fixed notice,
    /// and the Hongbao and Link buttons are shown to match.
    /// </summary>
    void OnInitializeFactionChatListItem(GameObject go, int dataIndex)
    {
        ChatInfo chatInfo = factionChatList[dataIndex];
        if (!chatInfo.bIsHudong)
        {
            go.transform.Find("Name").GetComponent<Text>().text = chatInfo.senderName;
        }
        else
        {
            go.transform.Find("Name").GetComponent<Text>().text = string.Empty;
        }
        if (!chatInfo.bIsVoice)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = chatInfo.msg;
            if (chatInfo.msg.Length > 50)
            {
                go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
            }
        }
        if (chatInfo.bIsRedPaper)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Sent a red packet" : "发送了一个红包";
        }
        else if (chatInfo.bIsBattle)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Shared a battle" : "分享了一场战斗";
        }
        go.transform.Find("Time").GetComponent<Text>().text = chatInfo.dateTimeLocal.ToString("HH:mm:ss");
        if (chatInfo.senderId != 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
        {
            Button button = go.GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
            {
				ChatEnc.ReqRoleInfo(chatInfo.senderId);
            });	
        }

        go.transform.Find("Voice").gameObject.SetActive(chatInfo.bIsVoice);
        go.transform.Find("Hongbao").gameObject.SetActive(chatInfo.bIsRedPaper);
        go.transform.Find("Link").gameObject.SetActive(chatInfo.bIsAttr || chatInfo.bIsBattle);
        if (chatInfo.bIsVoice)
        {
			Button button = go.transform.Find("Voice").GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
			});
        }
        // This is a separate if, not part of the voice chain. A message flagged as both voice and
        // red packet would wire both buttons.
        if (chatInfo.bIsRedPaper)
        {
            Button button = go.transform.Find("Hongbao").GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
            {
                HongBaoEnc.GetHongBaoMoney(chatInfo.msg, 0);
            });
        }
        else if (chatInfo.bIsAttr)
        {
			Button button = go.transform.Find("Link").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
                CreateRoleEnc.ViewPlayerAttr(chatInfo.senderId);
			});
        }
        else if (chatInfo.bIsBattle)
        {
			Button button = go.transform.Find("Link").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
                // A shared-battle message stores the battle id as text. UInt32.Parse throws if msg
                // is not a plain unsigned number.
                ChatEnc.ViewShareBattle(UInt32.Parse(chatInfo.msg));
			});
        }
        // The withdraw flow for faction sends through SendFactionMessage. It uses the same rules
        // as the team rows.
        if (chatInfo.senderId == Global.GetInstance.Fairyland.RoleId)
        {
            if (chatInfo.type == (byte)0 || chatInfo.type == (byte)1)
            {
                go.transform.Find("WithDraw").gameObject.SetActive(true);
                Button button = go.transform.Find("WithDraw").GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(delegate ()
                {
                    GameBase.CreateMakeSure("你确定要撤回此消息吗？", () =>
                    {
                        if (CheckWithDrawTime(chatInfo.dateTime))
                        {
                            ChatEnc.SendFactionMessage(chatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
                        }
                    }, null, "Are you sure you want to retract this message?");
                });
            }
            else
            {
                go.transform.Find("WithDraw").gameObject.SetActive(false);
            }
        }
        else
        {
            go.transform.Find("WithDraw").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills a cross-server row. Unlike the other channels, the row click passes the sender name
    /// with the role-info request.
    /// </summary>
    void OnInitializeMapChatListItem(GameObject go, int dataIndex)
    {
        ChatInfo chatInfo = mapChatList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = chatInfo.senderName;
        if (!chatInfo.bIsVoice)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = chatInfo.msg;
            if (chatInfo.msg.Length > 50)
            {
                go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
            }
        }
        go.transform.Find("Time").GetComponent<Text>().text = chatInfo.dateTimeLocal.ToString("HH:mm:ss");
        if (chatInfo.senderId != 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
        {
            Button button = go.GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
            {
                ChatEnc.ReqRoleInfo(chatInfo.senderId,chatInfo.senderName);
            });
        }

        go.transform.Find("Voice").gameObject.SetActive(chatInfo.bIsVoice);
        go.transform.Find("Link").gameObject.SetActive(chatInfo.bIsAttr);
        if (chatInfo.bIsVoice)
        {
			Button button = go.transform.Find("Voice").GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
			});
        }
        else if (chatInfo.bIsAttr)
        {
			Button button = go.transform.Find("Link").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
                CreateRoleEnc.ViewPlayerAttr(chatInfo.senderId);
			});
        }
        if (chatInfo.senderId == Global.GetInstance.Fairyland.RoleId)
        {
            if (chatInfo.type == (byte)0 || chatInfo.type == (byte)1)
            {
                go.transform.Find("WithDraw").gameObject.SetActive(true);
                Button button = go.transform.Find("WithDraw").GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(delegate ()
                {
                    GameBase.CreateMakeSure("你确定要撤回此消息吗？", () =>
                    {
                        if (CheckWithDrawTime(chatInfo.dateTime))
                        {
                            // Cross-server withdraws are sent through SendNearbyMessage, the same
                            // call that OnSendButtonClick uses for this channel.
                            ChatEnc.SendNearbyMessage(chatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
                        }
                    }, null, "Are you sure you want to retract this message?");
                });
            }
            else
            {
                go.transform.Find("WithDraw").gameObject.SetActive(false);
            }
        }
        else
        {
            go.transform.Find("WithDraw").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills a world row. It is the only row type with a JoinTeam button. The else-if chain wires
    /// the first of voice, red packet, attribute, team and battle that matches.
    /// </summary>
    void OnInitializeWorldChatListItem(GameObject go, int dataIndex)
    {
        ChatInfo chatInfo = worldChatList[dataIndex];
        if (!chatInfo.bIsHudong)
        {
            go.transform.Find("Name").GetComponent<Text>().text = chatInfo.senderName;
        }
        else
        {
            go.transform.Find("Name").GetComponent<Text>().text = string.Empty;
        }
        if (!chatInfo.bIsVoice)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = chatInfo.msg;
            if (chatInfo.msg.Length > 50)
            {
                go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
            }
        }
        if (chatInfo.bIsRedPaper)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Sent a red packet" : "发送了一个红包";
        }
        else if (chatInfo.bIsBattle)
        {
            go.transform.Find("Msg").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Shared a battle" : "分享了一场战斗";
        }
        go.transform.Find("Time").GetComponent<Text>().text = chatInfo.dateTimeLocal.ToString("HH:mm:ss");
        if (chatInfo.senderId != 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
        {
            Button button = go.GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
            {
                ChatEnc.ReqRoleInfo(chatInfo.senderId);
            });
        }

        go.transform.Find("Voice").gameObject.SetActive(chatInfo.bIsVoice);
        go.transform.Find("Hongbao").gameObject.SetActive(chatInfo.bIsRedPaper);
        go.transform.Find("Link").gameObject.SetActive(chatInfo.bIsAttr || chatInfo.bIsBattle);
        go.transform.Find("JoinTeam").gameObject.SetActive(chatInfo.bIsTeam);
        if (chatInfo.bIsVoice)
        {
			Button button = go.transform.Find("Voice").GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
				GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
			});
        }
        else if (chatInfo.bIsRedPaper)
        {
			Button button = go.transform.Find("Hongbao").GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
            {
                HongBaoEnc.GetHongBaoMoney(chatInfo.msg, 0);
            });
        }
        else if (chatInfo.bIsAttr)
        {
			Button button = go.transform.Find("Link").GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
                CreateRoleEnc.ViewPlayerAttr(chatInfo.senderId);
			});
        }
        else if (chatInfo.bIsTeam)
        {
			Button button = go.transform.Find("JoinTeam").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
                // The join request passes the sender's id.
                TeamEnc.JoinTeam(chatInfo.senderId);
			});
        }
        else if (chatInfo.bIsBattle)
        {
			Button button = go.transform.Find("Link").GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() =>
			{
                ChatEnc.ViewShareBattle(UInt32.Parse(chatInfo.msg));
			});
        }
        if (chatInfo.senderId == Global.GetInstance.Fairyland.RoleId)
        {
            if (chatInfo.type == (byte)0 || chatInfo.type == (byte)1)
            {
                go.transform.Find("WithDraw").gameObject.SetActive(true);
                Button button = go.transform.Find("WithDraw").GetComponent<Button>();
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(delegate ()
                {
                    GameBase.CreateMakeSure("你确定要撤回此消息吗？", () =>
                    {
                        if (CheckWithDrawTime(chatInfo.dateTime))
                        {
                            ChatEnc.SendWorldMessage(chatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
                        }
                    }, null, "Are you sure you want to retract this message?");
                });
            }
            else
            {
                go.transform.Find("WithDraw").gameObject.SetActive(false);
            }
        }
        else
        {
            go.transform.Find("WithDraw").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills a system row. The name is fixed to "System" in either language, and the row gets no
    /// buttons.
    /// </summary>
    void OnInitializeSystemChatListItem(GameObject go, int dataIndex)
    {
        ChatInfo chatInfo = systemChatList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "System" : "系统";
        // A leading comma is removed from the stored message itself, so the change also affects
        // what the system menu element later speaks. For example, ",Quest done" becomes "Quest
        // done".
        if (chatInfo.msg.StartsWith(","))
        {
            chatInfo.msg = chatInfo.msg.Remove(0, 1);
        }
        go.transform.Find("Msg").GetComponent<Text>().text = chatInfo.msg;
        if (chatInfo.msg.Length > 50)
        {
            go.transform.Find("Msg").GetComponent<Text>().fontSize = 16;
        }
        // Uses dateTime, while the other rows format dateTimeLocal.
        go.transform.Find("Time").GetComponent<Text>().text = chatInfo.dateTime.ToString("HH:mm:ss");
    }

    /// <summary>
    /// Announces a broadcast immediately and then stores it. Voice messages are fetched and played,
    /// red packets appear as a popup with a red name, and other messages use a green name.
    /// </summary>
    public void AddBroadcastChat(ChatInfo chatInfo)
    {
        if (chatInfo.bIsVoice)
        {
            GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
        }
        else if (chatInfo.bIsRedPaper)
        {
            GameBase.BroadMsg(string.Format("<color=red>{0}</color> ：{1}", chatInfo.senderName, chatInfo.msg), false);
        }
        else
        {
            GameBase.BroadMsg(string.Format("<color=green>{0}</color> ：{1}", chatInfo.senderName, chatInfo.msg), false);
        }

        // The scroll index and offset are captured before the list changes, so the view can be
        // restored after a row is inserted at the top.
        int index = broadChatListUIWrapContent.ScrollIndex;
        Vector3 pos = broadChatListUIWrapContent.offsetScrollPosition();

        // Caps the list at 50 by dropping the oldest (last) item before inserting. For example, a
        // count of 50 becomes 49 and then 50 again.
        if (broadChatList.Count >= 50)
        {
            int delIndex = broadChatList.Count - 1;
            broadChatList.RemoveAt(delIndex);
            broadChatListUIWrapContent.DelItem(delIndex);
        }

        broadChatList.Insert(0, chatInfo);
        broadChatListUIWrapContent.AddItem(0);
        // Moves the Screen_PartI focus down by one so it stays on the same message after the
        // insert. For example, focus 7 becomes 8, and the result never goes above 50.
        SetCurrentSound(broadChannelMenuId, Math.Min(GetCurrentSound(broadChannelMenuId, ScreenArea.Screen_PartI) + 1, 50), ScreenArea.Screen_PartI);

        // The restored index is one more than the captured one, because every existing row moved
        // down by one position.
        broadChatListUIWrapContent.fixedScrollPosition(pos, index + 1);
    }

    /// <summary>
    /// Opens a conversation with the given user, for example when starting a chat from another
    /// screen. It creates a session reusing any stored history for that user, then opens its body
    /// and speaks a prompt.
    /// </summary>
    public void AddPrivateChat(int userId, string name, ushort faceId)
    {
        // For an empty session list, the session is created and the head list sized to 1. Opening
        // the body is left to the row click near the end of this method.
        if (privateChatList.Count <= 0)
        {
            PrivateChatInfo privateChatInfo = new PrivateChatInfo();
            privateChatInfo.senderID = userId;
            privateChatInfo.senderName = name;
            privateChatInfo.faceID = faceId;

            // Reuses the list stored in privateChatData for this user, so earlier saved messages
            // appear. A missing or null entry gets a new list that is shared with the session.
            if (!privateChatData.chatDict.ContainsKey(userId) || privateChatData.chatDict[userId] == null)
            {
                privateChatData.chatDict[userId] = new List<ChatInfo>();
            }
            privateChatInfo.chatList = privateChatData.chatDict[userId];
            privateChatList.Add(privateChatInfo);

            privateChatHeadListUIWrapContent.Init(1);
        }
        else
        {
            bool findSame = false;
            for (short i = 0; i < privateChatList.Count; i++)
            {
                if (privateChatList[i].senderID == userId)
                {
                    findSame = true;
                    break;
                }
            }
            if (!findSame)
            {
                PrivateChatInfo privateChatInfo = new PrivateChatInfo();
                privateChatInfo.senderID = userId;
                privateChatInfo.senderName = name;
                privateChatInfo.faceID = faceId;
                if (!privateChatData.chatDict.ContainsKey(userId) || privateChatData.chatDict[userId] == null)
                {
                    privateChatData.chatDict[userId] = new List<ChatInfo>();
                }
                privateChatInfo.chatList = privateChatData.chatDict[userId];

                // A new partner goes to the top of the head list, and the head scroll is restored
                // one row down.
                privateChatList.Insert(0, privateChatInfo);

                int privateChatHeadindex = privateChatHeadListUIWrapContent.ScrollIndex;
                Vector3 privateChatHeadpos = privateChatHeadListUIWrapContent.offsetScrollPosition();
                privateChatHeadListUIWrapContent.AddItem(0);
                privateChatHeadListUIWrapContent.fixedScrollPosition(privateChatHeadpos, privateChatHeadindex + 1);
            }

            // Opening the conversation here follows the same steps as the head row click handler
            // in OnInitializePrivateChatHeadListItem.
            currentPrivateUserId = userId;

            privateChatBodyListUIWrapContent.ClearAll();

            ushort chatIndex = 0;
            for (ushort i = 0; i < privateChatList.Count; i++)
            {
                if (privateChatList[i].senderID == currentPrivateUserId)
                {
                    chatIndex = i;
                    privateChatBodyListUIWrapContent.Init(privateChatList[i].chatList.Count, 0);
                }
            }

            privateBodyList.Clear();

            List<ChatInfo> tempchatList = privateChatList[chatIndex].chatList;
            for (ushort i = 0; i < tempchatList.Count; i++)
            {
                privateBodyList.Add(tempchatList[i]);
            }

            privateChatHeadListUIWrapContent.transform.parent.gameObject.SetActive(false);
            privateChatBodyListUIWrapContent.transform.parent.gameObject.SetActive(true);
            privateToggle.transform.Find("Text").GetComponent<Text>().text = name;
            backBtn.gameObject.SetActive(true);

            JumpToLayer(privateChannelBodyMenuId, -1, ScreenArea.Screen_PartI);
        }

        // Finds the head row whose name is this user's id and invokes its click, which runs the
        // open-conversation handler. If no such row object exists yet, nothing is clicked.
        foreach (Transform temp in privateChatHeadListUIWrapContent.GetComponentsInChildren<Transform>())
        {
            if (temp.name == userId.ToString())
            {
                temp.GetComponent<Button>().onClick.Invoke();
                break;
            }
        }

        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("与{0}聊天,请输入聊天消息",name), string.Format("Chatting with {0}, please enter message", name));

    }

    /// <summary>
    /// Handles both incoming private messages and the local copy of messages the player sends
    /// (privateIsSelf). It updates the session and body lists, refreshes the head list and saves
    /// all private history to disk.
    /// </summary>
    public void AddPrivateChat(ChatInfo chatInfo)
    {
        // Notifications only apply to other people's messages. Voice auto-plays when IsPrivatePlay
        // is set. Text is read aloud when IsPrivateSpeak is set, and also shown as a popup when
        // the private layer is hidden or a different partner is open.
        if (!chatInfo.privateIsSelf)
        {
            AudioManager.PlayAudio("Sound/Game/siliaoxiaoxi");
            if (chatInfo.bIsVoice)
            {
                if (GamePrefs.IsPrivatePlay)
                {
                    GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
                }
            }
            else
            {
                if (GamePrefs.IsPrivateSpeak)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        PlayAutoSpeakMsg(string.Format("Private chat {0} said {1}", chatInfo.senderName, chatInfo.msg));
                    }
                    else
                    {
                        PlayAutoSpeakMsg(string.Format(LanguageData.GetInstance.GetDes(745), chatInfo.senderName, chatInfo.msg));
                    }
                    if (!transform.Find("Bg/privateLayer").gameObject.activeInHierarchy || currentPrivateUserId != chatInfo.senderId)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            GameBase.Msg(string.Format("Private chat {0} said {1}", chatInfo.senderName, chatInfo.msg), null, false);
                        }
                        else
                        {
                            GameBase.Msg(string.Format(LanguageData.GetInstance.GetDes(746), chatInfo.senderName, chatInfo.msg), null, false);
                        }
                    }
                }
            }
        }

        // -1 means no session exists for this sender. When the session list is empty, the search
        // is skipped and the value stays -1.
        short privateIndex = -1;

        if (privateChatList.Count <= 0)
        {
            // With no sessions yet, the first message's sender becomes the current partner, so the
            // body branch below shows it straight away.
            currentPrivateUserId = chatInfo.senderId;
        }
        else
        {
            for (short i = 0; i < privateChatList.Count; i++)
            {
                if (privateChatList[i].senderID == chatInfo.senderId)
                {
                    privateIndex = i;
                    break;
                }
            }
        }

        if (privateIndex == (short)(-1))
        {
            PrivateChatInfo privateChatInfo = new PrivateChatInfo();
            privateChatInfo.senderID = chatInfo.senderId;
            privateChatInfo.senderName = chatInfo.senderName;
            privateChatInfo.faceID = chatInfo.faceId;

            // chatDict is created only if the key is missing or null. The list is shared with
            // privateChatInfo, so the insert below is also what gets saved.
            if (!privateChatData.chatDict.ContainsKey(chatInfo.senderId) || privateChatData.chatDict[chatInfo.senderId] == null)
            {
                privateChatData.chatDict[chatInfo.senderId] = new List<ChatInfo>();
            }
            privateChatInfo.chatList = privateChatData.chatDict[chatInfo.senderId];
            // For the first session ever, both the head and body lists are sized to 1 and the
            // message goes into the shared chatList and privateBodyList.
            if (privateChatList.Count <= 0)
            {
                privateChatList.Add(privateChatInfo);
                privateChatHeadListUIWrapContent.Init(1);
                privateChatInfo.chatList.Insert(0, chatInfo);
                privateChatBodyListUIWrapContent.Init(1);
                privateBodyList.Insert(0, chatInfo);
            }
            else
            {
                privateChatList.Insert(0, privateChatInfo);
                // The reused chatList may already hold saved history, so it is trimmed to 50
                // before the insert, like any other session.
                if (privateChatInfo.chatList.Count >= 50)
                {
                    int delIndex = privateChatInfo.chatList.Count - 1;
                    privateChatInfo.chatList.RemoveAt(delIndex);
                }
                privateChatInfo.chatList.Insert(0, chatInfo);

                int privateChatHeadindex = privateChatHeadListUIWrapContent.ScrollIndex;
                Vector3 privateChatHeadpos = privateChatHeadListUIWrapContent.offsetScrollPosition();
                privateChatHeadListUIWrapContent.AddItem(0);
                privateChatHeadListUIWrapContent.fixedScrollPosition(privateChatHeadpos, privateChatHeadindex + 1);

                // The body list only grows when this sender is the open partner. Otherwise the
                // message waits in chatList until the session is opened.
                if (chatInfo.senderId == currentPrivateUserId)
                {
                    int privateChatBodyindex = privateChatBodyListUIWrapContent.ScrollIndex;

                    Vector3 privateChatBodypos = privateChatBodyListUIWrapContent.offsetScrollPosition();

                    privateChatBodyListUIWrapContent.AddItem(0);

                    privateChatBodyListUIWrapContent.fixedScrollPosition(privateChatBodypos, privateChatBodyindex + 1);
                }
            }
        }
        else
        {
            // For an existing but empty session, Add and Insert(0) give the same result. The body
            // is sized to 1 only when this partner is open.
            if (privateChatList[privateIndex].chatList.Count <= 0)
            {
                privateChatList[privateIndex].chatList.Add(chatInfo);
                if (chatInfo.senderId == currentPrivateUserId)
                {
                    privateChatBodyListUIWrapContent.Init(1);
                    privateBodyList.Add(chatInfo);
                }
            }
            else
            {
                // Keeps at most 50 messages per session. For example, with 50 stored, index 49 is
                // removed and the new message becomes index 0, leaving 50.
                if (privateChatList[privateIndex].chatList.Count >= 50)
                {
                    int delIndex = privateChatList[privateIndex].chatList.Count - 1;
                    privateChatList[privateIndex].chatList.RemoveAt(delIndex);
                    if (chatInfo.senderId == currentPrivateUserId)
                    {
                        privateChatBodyListUIWrapContent.DelItem(delIndex);
                    }
                }
                privateChatList[privateIndex].chatList.Insert(0, chatInfo);
                if (chatInfo.senderId == currentPrivateUserId)
                {
                    int privateChatBodyindex = privateChatBodyListUIWrapContent.ScrollIndex;

                    Vector3 privateChatBodypos = privateChatBodyListUIWrapContent.offsetScrollPosition();

                    privateChatBodyListUIWrapContent.AddItem(0);

                    privateChatBodyListUIWrapContent.fixedScrollPosition(privateChatBodypos, privateChatBodyindex + 1);
                    
                    privateBodyList.Insert(0, chatInfo);
                }
            }
        }
        // The head list is rebuilt in full so each session preview, which shows chatList[0],
        // reflects the newest message.
        privateChatHeadListUIWrapContent.ClearAll();
        privateChatHeadListUIWrapContent.Init(privateChatList.Count);
        //写入本地

        try
        {
            // FileMode.Create truncates and rewrites the whole file on every message. A write
            // failure is ignored, so the message then exists only in memory for this run.
            FileStream fileStream = new FileStream(PrivateChatDir + Global.GetInstance.Fairyland.RoleId.ToString(), FileMode.Create, FileAccess.Write);
            Serializer.Serialize(fileStream, privateChatData);
            fileStream.Close();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Handles a team message. A withdraw notice marks an earlier message as withdrawn. Other
    /// messages notify according to the team preferences and are inserted at the top of the team
    /// list.
    /// </summary>
    public void AddTeamChat(ChatInfo chatInfo)
    {
        if (chatInfo.type == (byte)ChatTypeEnum.withdrawEnum)
        {
            DateTime time;
            // A withdraw notice carries the original message's dateTime as text. If parsing fails,
            // time is default(DateTime), and the search below matches only a message with that
            // same default time.
            DateTime.TryParse(chatInfo.msg, out time);
            ChatInfo findChat = teamChatList.Find(x =>
            {
                return (x.senderId == chatInfo.senderId && x.dateTime == time);
            });
            // The matched message keeps its row but gets the withdrawn text and type. UpdateItem
            // re-binds it, which also hides its withdraw button. The notice itself never adds a
            // row.
            if (findChat != null)
            {
                findChat.msg = "撤回了一条消息";
                findChat.type = (byte)ChatTypeEnum.withdrawEnum;
                teamChatListUIWrapContent.UpdateItem(teamChatList.IndexOf(findChat));
            }
            return;
        }
        if (GamePrefs.IsTeamTips)
        {
            AudioManager.PlayAudio("Sound/Game/msgTeam");
        }
        if (chatInfo.bIsVoice)
        {
            if (GamePrefs.IsTeamPlay)
            {
                GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
            }
        }
        else
        {
            if (GamePrefs.IsTeamSpeak)
            {
                // Player messages are read as "Team <name> said <msg>". System (id 0) and
                // bIsHudong messages are read as the bare text.
                if (chatInfo.senderId != 0 && !chatInfo.bIsHudong)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        PlayAutoSpeakMsg(string.Format("Team {0} said {1}", chatInfo.senderName, chatInfo.msg));
                    }
                    else
                    {
                        PlayAutoSpeakMsg(string.Format("队伍{0}说{1}", chatInfo.senderName, chatInfo.msg));
                    }
                }
                else
                {
                    PlayAutoSpeakMsg(chatInfo.msg);
                }
            }
        }

        int index = teamChatListUIWrapContent.ScrollIndex;
        Vector3 pos = teamChatListUIWrapContent.offsetScrollPosition();

        // IsSubMsgCount shrinks the cap from 50 to 15. At most one item is removed per call.
        int maxCount = GamePrefs.IsSubMsgCount ? 15 : 50;
        if (teamChatList.Count >= maxCount)
        {
            int delIndex = teamChatList.Count - 1;
            teamChatList.RemoveAt(delIndex);
            teamChatListUIWrapContent.DelItem(delIndex);
        }

        teamChatList.Insert(0, chatInfo);
        teamChatListUIWrapContent.AddItem(0);
        // Shifts the Screen_PartI focus by one so it stays on the same message, with the result
        // capped at the current maxCount.
        SetCurrentSound(teamChannelMenuId, Math.Min(GetCurrentSound(teamChannelMenuId, ScreenArea.Screen_PartI) + 1, maxCount), ScreenArea.Screen_PartI);
        
        teamChatListUIWrapContent.fixedScrollPosition(pos, index + 1);
    }

    /// <summary>
    /// Handles a faction message. It works like AddTeamChat, but skips senders on the block list
    /// (checked after withdraw handling) and speaks red packets with a fixed notice.
    /// </summary>
    public void AddFactionChat(ChatInfo chatInfo)
    {
        if (chatInfo.type == (byte)ChatTypeEnum.withdrawEnum)
        {
            DateTime time;
            DateTime.TryParse(chatInfo.msg, out time);
            ChatInfo findChat = factionChatList.Find(x =>
            {
                return (x.senderId == chatInfo.senderId && x.dateTime == time);
            });
            if (findChat != null)
            {
                findChat.msg = "撤回了一条消息";
                findChat.type = (byte)ChatTypeEnum.withdrawEnum;
                factionChatListUIWrapContent.UpdateItem(factionChatList.IndexOf(findChat));
            }
            return;
        }
        if (Global.GetInstance.Fairyland.FindBlackByID((uint)chatInfo.senderId) != null)
        {
            Debug.Log("[[[被屏蔽对象]]]");
            return;
        }
        if (GamePrefs.IsFactionTips)
        {
            AudioManager.PlayAudio("Sound/Game/msgGang");
        }
        if (chatInfo.bIsVoice)
        {
            if (GamePrefs.IsFactionPlay)
            {
                GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
            }
        }
        else
        {
            if (GamePrefs.IsFactionSpeak)
            {
                // A red packet from sender id 0 is announced as sent by the faction system. One
                // from a player names the sender.
                if (chatInfo.bIsRedPaper)
                {
                    if (chatInfo.senderId != 0)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            PlayAutoSpeakMsg(string.Format("Faction {0} sent a red packet", chatInfo.senderName));
                        }
                        else
                        {
                            PlayAutoSpeakMsg(string.Format("帮派{0}发送了一个红包", chatInfo.senderName));
                        }
                    }
                    else
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            PlayAutoSpeakMsg("Faction system sent a red packet");
                        }
                        else
                        {
                            PlayAutoSpeakMsg("帮派系统发送了一个红包");
                        }
                    }
                }
                else
                {
                    if (chatInfo.senderId != 0 && !chatInfo.bIsHudong)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            PlayAutoSpeakMsg(string.Format("Faction {0} said {1}", chatInfo.senderName, chatInfo.msg));
                        }
                        else
                        {
                            PlayAutoSpeakMsg(string.Format("帮派{0}说{1}", chatInfo.senderName, chatInfo.msg));
                        }
                    }
                    else
                    {
                        PlayAutoSpeakMsg(chatInfo.msg);
                    }
                }
            }
        }

        int index = factionChatListUIWrapContent.ScrollIndex;
        Vector3 pos = factionChatListUIWrapContent.offsetScrollPosition();

        int maxCount = GamePrefs.IsSubMsgCount ? 15 : 50;
        if (factionChatList.Count >= maxCount)
        {
            int delIndex = factionChatList.Count - 1;
            factionChatList.RemoveAt(delIndex);
            factionChatListUIWrapContent.DelItem(delIndex);
        }

        factionChatList.Insert(0, chatInfo);
        factionChatListUIWrapContent.AddItem(0);
        SetCurrentSound(factionChannelMenuId, Math.Min(GetCurrentSound(factionChannelMenuId, ScreenArea.Screen_PartI) + 1, maxCount), ScreenArea.Screen_PartI);

        factionChatListUIWrapContent.fixedScrollPosition(pos, index + 1);
    }

    /// <summary>
    /// Handles a cross-server message. It has the same withdraw, block-list, notification and
    /// insert steps as AddFactionChat, with cross-server preferences and sound.
    /// </summary>
    public void AddMapChat(ChatInfo chatInfo)
    {
        if (chatInfo.type == (byte)ChatTypeEnum.withdrawEnum)
        {
            DateTime time;
            DateTime.TryParse(chatInfo.msg, out time);
            ChatInfo findChat = mapChatList.Find(x =>
            {
                return (x.senderId == chatInfo.senderId && x.dateTime == time);
            });
            if (findChat != null)
            {
                findChat.msg = "撤回了一条消息";
                findChat.type = (byte)ChatTypeEnum.withdrawEnum;
                mapChatListUIWrapContent.UpdateItem(mapChatList.IndexOf(findChat));
            }
            return;
        }
        if (Global.GetInstance.Fairyland.FindBlackByID((uint)chatInfo.senderId) != null)
        {
            return;
        }
        if (GamePrefs.IsMapTips)
        {
            AudioManager.PlayAudio("Sound/Game/msgCross");
        }
        if (chatInfo.bIsVoice)
        {
            if (GamePrefs.IsMapPlay)
            {
                GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
            }
        }
        else
        {
            if (GamePrefs.IsMapSpeak)
            {
                // Only a system (id 0) message is read as bare text here. bIsHudong is not checked
                // for this channel.
                if (chatInfo.senderId != 0)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        PlayAutoSpeakMsg(string.Format("Cross-server {0} said {1}", chatInfo.senderName, chatInfo.msg));
                    }
                    else
                    {
                        PlayAutoSpeakMsg(string.Format("跨服{0}说{1}", chatInfo.senderName, chatInfo.msg));
                    }
                }
                else
                {
                    PlayAutoSpeakMsg(chatInfo.msg);
                }
            }
        }

        int index = mapChatListUIWrapContent.ScrollIndex;
        Vector3 pos = mapChatListUIWrapContent.offsetScrollPosition();

        int maxCount = GamePrefs.IsSubMsgCount ? 15 : 50;
        if (mapChatList.Count >= maxCount)
        {
            int delIndex = mapChatList.Count - 1;
            mapChatList.RemoveAt(delIndex);
            mapChatListUIWrapContent.DelItem(delIndex);
        }

        mapChatList.Insert(0, chatInfo);
        mapChatListUIWrapContent.AddItem(0);
        SetCurrentSound(mapChannelMenuId, Math.Min(GetCurrentSound(mapChannelMenuId, ScreenArea.Screen_PartI) + 1, maxCount), ScreenArea.Screen_PartI);
        
        mapChatListUIWrapContent.fixedScrollPosition(pos, index + 1);
    }

    /// <summary>
    /// Handles a batch of world messages. Sound, voice and speech notification is decided only from
    /// the last item in the list. Every item is then applied in list order, so the last item ends
    /// up at index 0.
    /// </summary>
    public void AddWorldChat(List<ChatInfo> ChatInfoList)
    {
        if (ChatInfoList.Count == 0)
        {
            return;
        }
        ChatInfo newChatInfo = ChatInfoList[ChatInfoList.Count - 1];
        // A blocked sender or a withdraw notice as the last item means no notification for the
        // whole batch. The earlier items are still applied below.
        if (Global.GetInstance.Fairyland.FindBlackByID((uint)newChatInfo.senderId) == null)
        {
            if (newChatInfo.type != (byte)ChatTypeEnum.withdrawEnum)
            {
                if (GamePrefs.IsWorldTips)
                {
                    AudioManager.PlayAudio("Sound/Game/youxixiaoxi");
                }
                if (newChatInfo.bIsVoice)
                {
                    if (GamePrefs.IsWorldPlay)
                    {
                        if (null != GameEnvironment.GetInstance)
                        {
                            GameEnvironment.GetInstance.VoiceDownloadRecord(newChatInfo.msg);
                        }
                        else
                        {
                            Debug.LogWarning("GameEnvironment.GetInstance is null");
                        }
                    }
                }
                else
                {
                    if (GamePrefs.IsWorldSpeak)
                    {
                        if (newChatInfo.bIsRedPaper)
                        {
                            if (newChatInfo.senderId != 0)
                            {
                                if (PlatformAdaptManage.GetInstance.UseEnglish)
                                {
                                    PlayAutoSpeakMsg(string.Format("World {0} sent a red packet", newChatInfo.senderName));
                                }
                                else
                                {
                                    PlayAutoSpeakMsg(string.Format("世界{0}发送了一个红包", newChatInfo.senderName));
                                }
                            }
                            else
                            {
                                if (PlatformAdaptManage.GetInstance.UseEnglish)
                                {
                                    PlayAutoSpeakMsg("World system sent a red packet");
                                }
                                else
                                {
                                    PlayAutoSpeakMsg("世界系统发送了一个红包");
                                }
                            }
                        }
                        else
                        {
                            if (newChatInfo.senderId != 0 && !newChatInfo.bIsHudong)
                            {
                                if (PlatformAdaptManage.GetInstance.UseEnglish)
                                {
                                    PlayAutoSpeakMsg(string.Format("World {0} said {1}", newChatInfo.senderName, newChatInfo.msg));
                                }
                                else
                                {
                                    PlayAutoSpeakMsg(string.Format("世界{0}说{1}", newChatInfo.senderName, newChatInfo.msg));
                                }
                            }
                            else
                            {
                                PlayAutoSpeakMsg(newChatInfo.msg);
                            }
                        }
                    }
                }
            }
        }

        // Returns after any notification, but before touching the list, when InitChatList has not
        // set the world wrap content yet.
        if (null == worldChatListUIWrapContent)
        {
            Debug.LogWarning("null == worldChatListUIWrapContent");
            return;
        }

        int index = worldChatListUIWrapContent.ScrollIndex;
        Vector3 pos = worldChatListUIWrapContent.offsetScrollPosition();
        int maxCount = GamePrefs.IsSubMsgCount ? 15 : 50;
        foreach (var item in ChatInfoList)
        {
            ChatInfo chatInfo = item;
            // Withdraw notices in the batch update the matching earlier message in place, as in
            // AddTeamChat. Other items are inserted only if the sender is not blocked, with one
            // oldest row dropped at the cap.
            if (chatInfo.type == (byte)ChatTypeEnum.withdrawEnum)
            {
                DateTime time;
                DateTime.TryParse(chatInfo.msg, out time);
			    ChatInfo findChat = worldChatList.Find(x =>
			    {
                    return (x.senderId == chatInfo.senderId && x.dateTime == time);
			    });
                if (findChat != null)
                {
                    findChat.msg = "撤回了一条消息";
                    findChat.type = (byte)ChatTypeEnum.withdrawEnum;
                    worldChatListUIWrapContent.UpdateItem(worldChatList.IndexOf(findChat));
                }
            }
            else
            {
                if (Global.GetInstance.Fairyland.FindBlackByID((uint)chatInfo.senderId) == null)
                {
                    if (worldChatList.Count >= maxCount)
                    {
                        int delIndex = worldChatList.Count - 1;
                        worldChatList.RemoveAt(delIndex);
                        worldChatListUIWrapContent.DelItem(delIndex);
                    }
                    worldChatList.Insert(0, chatInfo);
                    worldChatListUIWrapContent.AddItem(0);
                }
            }
        }
        // Focus and scroll shift by ChatInfoList.Count. For example, a batch of 3 moves focus 5 to
        // 8, capped at maxCount.
        SetCurrentSound(worldChannelMenuId, Math.Min(GetCurrentSound(worldChannelMenuId, ScreenArea.Screen_PartI) + ChatInfoList.Count, maxCount), ScreenArea.Screen_PartI);
        
        worldChatListUIWrapContent.fixedScrollPosition(pos, index + ChatInfoList.Count);
    }

    /// <summary>
    /// Stores a system message with a fixed cap of 50. It plays no sound or speech and has no
    /// block-list or withdraw handling.
    /// </summary>
    public void AddSystemChat(ChatInfo chatInfo)
    {
        int index = systemChatListUIWrapContent.ScrollIndex;
        Vector3 pos = systemChatListUIWrapContent.offsetScrollPosition();

        if (systemChatList.Count >= 50)
        {
            int delIndex = systemChatList.Count - 1;
            systemChatList.RemoveAt(delIndex);
            systemChatListUIWrapContent.DelItem(delIndex);
        }

        systemChatList.Insert(0, chatInfo);
        systemChatListUIWrapContent.AddItem(0);
        SetCurrentSound(systemChannelMenuId, Math.Min(GetCurrentSound(systemChannelMenuId, ScreenArea.Screen_PartI) + 1, 50), ScreenArea.Screen_PartI);

        systemChatListUIWrapContent.fixedScrollPosition(pos, index + 1);
    }

    /// <summary>
    /// 当前自动朗读的消息
    /// </summary>
    /// <param name="interrupt">是否打断当前正在朗读的信息</param>
    public void PlayAutoSpeakMsg(string msg, bool interrupt = true)
    {
        if(AudioManager.IsPlayStory)
        {
            if(waitMsgList.Count > 15)
            {
                waitMsgList.RemoveAt(0);
            }
            waitMsgList.Add(msg);
            return;
        }
        if (interrupt)
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(msg, PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
        }
        else
        {
            PlatformAdaptManage.GetInstance.PlayQuqueTextSound(msg, PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
        }
    }

    /// <summary>
    /// Holds speech deferred by PlayAutoSpeakMsg during story playback. PlayWaitMsgList drains it
    /// in order.
    /// </summary>
    List<string> waitMsgList = new List<string>();

    /// <summary>
    /// Queues every deferred message for speech in arrival order without interrupting, then empties
    /// the list.
    /// </summary>
    public void PlayWaitMsgList()
    {
        foreach(var msg in waitMsgList)
        {
            PlatformAdaptManage.GetInstance.PlayQuqueTextSound(msg, PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
        }
        waitMsgList.Clear();
    }

    /// <summary>
    /// Returns a folder under Application.persistentDataPath, creating it on first access. Initi
    /// and AddPrivateChat append the role id to it to form the history file path.
    /// </summary>
    public string PrivateChatDir
    {
        get
        {
            string s = Application.persistentDataPath + "\\pic\\";
            if (!Directory.Exists(s))
            {
                Directory.CreateDirectory(s);
            }
            return s;
        }
    }

    /// <summary>
    /// Brings the panel to the front, shows it and clears the input. It selects either the
    /// requested channel or, for none, the channel last in use.
    /// </summary>
    public void ShowChatLayer(ChatChannelEnum channel = ChatChannelEnum.none)
    {
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
        AddGesturesListener(this);
        chatInputField.text = "";
        if (channel != ChatChannelEnum.none)
        {
            switch (channel)
			{
				case ChatChannelEnum.broadchat:
					// Setting isOn to a toggle that is already on raises no change event, so the
					// focus position and jump are repeated explicitly after it.
					broadToggle.isOn = true;
					SetCurrentSound(0, 5, ScreenArea.Screen_PartII);
					JumpToLayer(broadChannelMenuId, -1, ScreenArea.Screen_PartI);
					break;
				case ChatChannelEnum.privatechat:
					privateToggle.isOn = true;
					SetCurrentSound(0, 4, ScreenArea.Screen_PartII);
					// This case always jumps to the session list, even when a conversation body
					// was left open.
					JumpToLayer(privateChannelMenuId, -1, ScreenArea.Screen_PartI);
					break;
				case ChatChannelEnum.teamchat:
					teamToggle.isOn = true;
					SetCurrentSound(0, 0, ScreenArea.Screen_PartII);
					JumpToLayer(teamChannelMenuId, -1, ScreenArea.Screen_PartI);
					break;
				case ChatChannelEnum.factionchat:
					factionToggle.isOn = true;
					SetCurrentSound(0, 1, ScreenArea.Screen_PartII);
					JumpToLayer(factionChannelMenuId, -1, ScreenArea.Screen_PartI);
					break;
				case ChatChannelEnum.mapchat:
					mapToggle.isOn = true;
					SetCurrentSound(0, 3, ScreenArea.Screen_PartII);
					JumpToLayer(mapChannelMenuId, -1, ScreenArea.Screen_PartI);
					break;
				case ChatChannelEnum.worldchat:
					worldToggle.isOn = true;
					SetCurrentSound(0, 2, ScreenArea.Screen_PartII);
					JumpToLayer(worldChannelMenuId, -1, ScreenArea.Screen_PartI);
					break;
				case ChatChannelEnum.systemchat:
					systemToggle.isOn = true;
					SetCurrentSound(0, 6, ScreenArea.Screen_PartII);
					JumpToLayer(systemChannelMenuId, -1, ScreenArea.Screen_PartI);
					break;
				default:
					break;
            }
        }
        else
        {
            switch (chatChannel)
            {
                case ChatChannelEnum.broadchat:
                    broadToggle.isOn = true;
                    SetCurrentSound(0, 5, ScreenArea.Screen_PartII);
                    JumpToLayer(broadChannelMenuId, -1, ScreenArea.Screen_PartI);
                    break;
                case ChatChannelEnum.privatechat:
                    privateToggle.isOn = true;
                    SetCurrentSound(0, 4, ScreenArea.Screen_PartII);
                    JumpToLayer(privateChannelMenuId, -1, ScreenArea.Screen_PartI);
                    break;
                case ChatChannelEnum.teamchat:
                    teamToggle.isOn = true;
                    SetCurrentSound(0, 0, ScreenArea.Screen_PartII);
                    JumpToLayer(teamChannelMenuId, -1, ScreenArea.Screen_PartI);
                    break;
                case ChatChannelEnum.factionchat:
                    factionToggle.isOn = true;
                    SetCurrentSound(0, 1, ScreenArea.Screen_PartII);
                    JumpToLayer(factionChannelMenuId, -1, ScreenArea.Screen_PartI);
                    break;
                case ChatChannelEnum.mapchat:
                    mapToggle.isOn = true;
                    SetCurrentSound(0, 3, ScreenArea.Screen_PartII);
                    JumpToLayer(mapChannelMenuId, -1, ScreenArea.Screen_PartI);
                    break;
                case ChatChannelEnum.worldchat:
                    worldToggle.isOn = true;
                    SetCurrentSound(0, 2, ScreenArea.Screen_PartII);
                    JumpToLayer(worldChannelMenuId, -1, ScreenArea.Screen_PartI);
                    break;
                case ChatChannelEnum.systemchat:
                    systemToggle.isOn = true;
                    SetCurrentSound(0, 6, ScreenArea.Screen_PartII);
                    JumpToLayer(systemChannelMenuId, -1, ScreenArea.Screen_PartI);
                    break;
                default:
                    break;
            }
        }
        // The channel or partner is announced only in text mode. In voice mode (recordVoice
        // active) the panel opens silently.
        if (!recordVoice.gameObject.activeInHierarchy)
        {
            if (chatChannel == ChatChannelEnum.privatechat && currentPrivateUserId > 0)
            {
                for (ushort i = 0; i < privateChatList.Count; i++)
                {
                    if (privateChatList[i].senderID == currentPrivateUserId)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("与{0}聊天",privateChatList[i].senderName), string.Format("Chat with {0}",privateChatList[i].senderName));
                    }
                }
            }
            else
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(chatChannelName + "频道聊天", chatChannelName + " Channel Chat");
            }
        }
    }

    /// <summary>
    /// Switches to voice mode by showing the record element and the to-text button and hiding the
    /// text input controls. OnToTextButtonClick does the reverse.
    /// </summary>
    public void OnToVoiceButtonClick()
    {
        recordVoice.gameObject.SetActive(true);
        toTextButton.gameObject.SetActive(true);
        sendButton.gameObject.SetActive(false);
        chatInputField.gameObject.SetActive(false);
        toVoiceButton.gameObject.SetActive(false);
    }

    public void OnToTextButtonClick()
    {
        sendButton.gameObject.SetActive(true);
        chatInputField.gameObject.SetActive(true);
        toVoiceButton.gameObject.SetActive(true);
        recordVoice.gameObject.SetActive(false);
        toTextButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// The default channel is team, which matches the initial Screen_PartII focus 0 set in AddTts.
    /// </summary>
    ChatChannelEnum chatChannel = ChatChannelEnum.teamchat;

    string chatChannelName = "队伍";
    /// <summary>
    /// Checks the channel's conditions, starts recording and records the target voice channel. For
    /// private chat the target is the partner's role id. bigRecord true leaves the label unchanged.
    /// </summary>
    public void OnStartRecordVoice(bool bigRecord=false)
    {
        // Broadcast is receive-only, so recording is refused with a message.
        if (chatChannel == ChatChannelEnum.broadchat)
        {
            GameBase.Msg("广播频道无法发送消息" ,"Cannot send messages in Broadcast Channel");
            
            return;
        }
        else if (chatChannel == ChatChannelEnum.worldchat)
        {
            // World and cross-server require role level 10. Team requires being in a team, faction
            // requires a faction name, and private requires a partner id of at least 10.
            if (Global.GetInstance.Fairyland.RoleLv < 10)
            {
                GameBase.Msg("10级后才能在此频道发送消息", "Level 10 required to send messages here");
                return;
            }
            GameEnvironment.GetInstance.StartRecordVoice();
            Global.GetInstance.Fairyland.CurVoiceChannel = (int)GME.TxGMEChannelList.TGCL_WORLD;
        }
        else if (chatChannel == ChatChannelEnum.teamchat)
        {
            if (!Global.GetInstance.Fairyland.IsInTeam)
            {
                GameBase.Msg("你不在队伍中", "You are not in a team");
                return;
            }
            GameEnvironment.GetInstance.StartRecordVoice();
            Global.GetInstance.Fairyland.CurVoiceChannel = (int)GME.TxGMEChannelList.TGCL_TEAM;
        }
        else if (chatChannel == ChatChannelEnum.factionchat)
        {
            if (Global.GetInstance.Fairyland.factionName == null)
            {
                GameBase.Msg("你没有帮派", "You do not have a faction");
                return;
            }
            GameEnvironment.GetInstance.StartRecordVoice();
            Global.GetInstance.Fairyland.CurVoiceChannel = (int)GME.TxGMEChannelList.TGCL_GUILD;
        }
        else if (chatChannel == ChatChannelEnum.mapchat)
        {
            if (Global.GetInstance.Fairyland.RoleLv < 10)
            {
                GameBase.Msg("10级后才能在此频道发送消息", "Level 10 required to send messages here");
                return;
            }
            GameEnvironment.GetInstance.StartRecordVoice();
            Global.GetInstance.Fairyland.CurVoiceChannel = (int)GME.TxGMEChannelList.TGCL_NEARBY;
        }
        else if (chatChannel == ChatChannelEnum.privatechat)
        {
            if (currentPrivateUserId < 10)
            {
                GameBase.Msg("请先选择一个私聊对象", "Please select a private chat target first");
                return;
            }

            Global.GetInstance.Fairyland.CurVoiceChannel = currentPrivateUserId;
            GameEnvironment.GetInstance.StartRecordVoice();
        }

        if (!bigRecord)
        {
            recordText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Release to send" : "松开发送";
        }
    }

    /// <summary>
    /// Acts on the label at release: "release to send" finishes and sends the recording, anything
    /// else cancels it. The label then returns to "hold to speak".
    /// </summary>
    public void OnStopRecordVoice()
    {
        if (recordText.text == "松开发送" || recordText.text == "Release to send")
        {
            GameEnvironment.GetInstance.StopRecordVoice();
        }
        else
        {
            GameEnvironment.GetInstance.CancelRecordVoice();
        }
        recordText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Hold to speak" : "按住说话";
    }

    /// <summary>
    /// Sends the input text to the current channel after the same checks that recording uses. Empty
    /// input does nothing. The field is cleared only after a successful send, so rejected text
    /// stays for another try.
    /// </summary>
    public void OnSendButtonClick()
    {
        if (chatInputField.text != "")
        {
            byte msgType = 0;
            // If the text contains the platform's current link string, the message takes the
            // platform's link type. Otherwise it stays type 0.
            if (PlatformAdaptManage.GetInstance.LinkStr != null && chatInputField.text.Contains(PlatformAdaptManage.GetInstance.LinkStr))
            {
                msgType = PlatformAdaptManage.GetInstance.LinkType;
            }
            switch (chatChannel)
            {
                case ChatChannelEnum.privatechat:
                    if (currentPrivateUserId < 10)
                    {
                        GameBase.Msg("请先选择一个私聊对象", "Please select a private chat target first");
                        return;
                    }
                    // The private send is echoed aloud. A local copy is added with privateIsSelf
                    // true and senderId set to the partner, so AddPrivateChat files it under that
                    // partner's session. The other channels add no local copy here.
                    ChatEnc.SendJyPersonalMessage(currentPrivateUserId, chatInputField.text, msgType);
                    PlatformAdaptManage.GetInstance.PlayTextSound(chatInputField.text, PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
                    ChatInfo tempChat = new ChatInfo();
                    tempChat.senderId = currentPrivateUserId;
                    // The timestamp is UTC plus 8 hours, the same clock CheckWithDrawTime compares
                    // against.
                    tempChat.dateTime = DateTime.UtcNow.AddHours(8);
                    tempChat.faceId = Global.GetInstance.Fairyland.MyRole;
                    tempChat.senderName = Global.GetInstance.Fairyland.RoleName;
                    tempChat.msg = chatInputField.text;
                    tempChat.type = msgType;
                    tempChat.privateIsSelf = true;
                    AddPrivateChat(tempChat);
                    chatInputField.text = "";
                    break;
                case ChatChannelEnum.teamchat:
                    if (!Global.GetInstance.Fairyland.IsInTeam)
                    {
                        GameBase.Msg("你不在队伍中", "You are not in a team");
                        return;
                    }
                    ChatEnc.SendTeamMessage(chatInputField.text, msgType);
                    chatInputField.text = "";
                    break;
                case ChatChannelEnum.factionchat:
                    if (Global.GetInstance.Fairyland.factionName == null)
                    {
                        GameBase.Msg("你没有帮派", "You do not have a faction");
                        return;
                    }
                    ChatEnc.SendFactionMessage(chatInputField.text, msgType);
                    chatInputField.text = "";
                    break;
                case ChatChannelEnum.mapchat:
                    if (Global.GetInstance.Fairyland.RoleLv < 10)
                    {
                        GameBase.Msg("10级后才能在此频道发送消息", "Level 10 required to send messages here");
                        return;
                    }
                    ChatEnc.SendNearbyMessage(chatInputField.text, msgType);
                    chatInputField.text = "";
                    break;
                case ChatChannelEnum.worldchat:
                    if (Global.GetInstance.Fairyland.RoleLv < 10)
                    {
                        GameBase.Msg("10级后才能在此频道发送消息", "Level 10 required to send messages here");
                        return;
                    }
                    ChatEnc.SendWorldMessage(chatInputField.text, msgType);
                    chatInputField.text = "";
                    break;
                default:
                    GameBase.Msg("此频道无法发送消息", "Cannot send messages in this channel");
                    break;
            }
        }
    }

    /// <summary>
    /// Opens a dialog of quick-send presets. Each preset offers send to team, send to faction, send
    /// to world, or edit. The sends apply the same conditions as OnSendButtonClick and always use
    /// type 0.
    /// </summary>
    public void OnPresetButtonClick()
    {
        GameBase.CreateDialog((dl)=>{
            dl.SetContent("","请选择一条预设消息",true,null,null,"Please select a preset message");
            string[] presets = GamePrefs.GetQuickSend();
            for (byte i = 0; i < presets.Length; i++)
            {
                // The for variable i is shared across iterations, so idx and preset are copied per
                // iteration. Otherwise every option's lambda would see the final i.
                byte idx = i;
                string preset = presets[i];
                dl.AddOption(preset, () => {
                    GameBase.CreateMakeSelect((ms)=>{
                        ms.SetContent(preset,null);
                        ms.AddOption("发送到队伍", () =>{
                            if (!Global.GetInstance.Fairyland.IsInTeam)
                            {
                                GameBase.Msg("你不在队伍中", "You are not in a team");
                                return;
                            }
                            ChatEnc.SendTeamMessage(preset, 0);
                        }, 0, "Send to Team");
                        ms.AddOption("发送到帮派", ()=>{
                            if (Global.GetInstance.Fairyland.factionName == null)
                            {
                                GameBase.Msg("你没有帮派", "You are not in a gang");
                                return;
                            }
                            ChatEnc.SendFactionMessage(preset, 0);
                        }, 0, "Send to Gang");
                        ms.AddOption("发送到世界", ()=>{
                            if (Global.GetInstance.Fairyland.RoleLv < 10)
                            {
                                GameBase.Msg("10级后才能在此频道发送消息", "Level 10 required to send messages here");
                                return;
                            }
                            ChatEnc.SendWorldMessage(preset, 0);
                        }, 0, "Send to World");
                        ms.AddOption("修改预设", ()=>{
                            GameBase.CreateInputSure((ins)=>{
                                ins.inputTtsName = UseEnglish ? "Preset Content" : "预设内容";
                                ins.Tip = UseEnglish ? "Please enter preset content" : "请输入预设内容";
                                ins.Input.contentType = InputField.ContentType.Standard;
                                ins.Input.text = preset;
                                ins.OnSure = () => {
                                    // Saves the edited text at this preset's position. The open
                                    // dialog keeps the old text until it is reopened.
                                    GamePrefs.SetQuikSend(idx, ins.Input.text);
                                    GameBase.Msg("设置成功","Setting successful");
                                };
                            });
                        }, 0, "Modify Preset");
                    });
                });  
            }
       });
    }

    /// <summary>
    /// Hides the panel and removes gesture handling. Unlike the close button, it leaves IsInInput
    /// unchanged.
    /// </summary>
    public void CloseChat()
    {
        gameObject.SetActive(false);
        RemoveGesturesListener(this);
    }

    /// <summary>
    /// Allows a withdraw only within two minutes of the message time, measured on the UTC plus 8
    /// hours clock. For example, sent at 10:00:00 and checked at 10:01:59 gives about 1.98 minutes
    /// and is allowed, while 10:02:00 gives 2.0 and is refused with a message.
    /// </summary>
    bool CheckWithDrawTime(DateTime dt)
    {
        if ((DateTime.UtcNow.AddHours(8) - dt).TotalMinutes >= 2)
        {
            GameBase.Msg("只能撤回2分钟内的消息","Can only retract messages within 2 minutes");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs from the Delete key on the last message read aloud. It requires that the player is not
    /// typing, that a message is focused, that the message is the player's own, and that its type
    /// is 0 or 1.
    /// </summary>
    void WithDraw()
    {
        if (PlatformAdaptManage.GetInstance.IsInInput || curChatInfo == null || (curChatInfo.senderId != Global.GetInstance.Fairyland.RoleId && !curChatInfo.privateIsSelf) || (curChatInfo.type != (byte)0 && curChatInfo.type != (byte)1))
        {
            return;
        }
        GameBase.CreateMakeSure("你确定要撤回此消息吗？", () =>
        {
            if (!CheckWithDrawTime(curChatInfo.dateTime))
            {
                return;
            }
            // The send call is chosen by which element holds Screen_PartI focus: team, faction,
            // world or cross-server. With focus elsewhere, nothing is sent after confirmation.
            if (IsFocusBelongToParent(teamChannelMenuId, ScreenArea.Screen_PartI))
            {
                ChatEnc.SendTeamMessage(curChatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
            }
            else if (IsFocusBelongToParent(factionChannelMenuId, ScreenArea.Screen_PartI))
            {
                ChatEnc.SendFactionMessage(curChatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
            }
            else if (IsFocusBelongToParent(worldChannelMenuId, ScreenArea.Screen_PartI))
            {
                ChatEnc.SendWorldMessage(curChatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
            }
            else if (IsFocusBelongToParent(mapChannelMenuId, ScreenArea.Screen_PartI))
            {
                ChatEnc.SendNearbyMessage(curChatInfo.dateTime.ToString(), (byte)ChatTypeEnum.withdrawEnum);
            }
        }, null, "Are you sure you want to retract this message?");
    }

    /// <summary>
    /// A Screen_PartI tap plays the back sound. It closes an open private conversation if one is
    /// showing, otherwise it closes the whole panel.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        Debug.Log("---ScreenI Finger Down---");
        AudioManager.PlayAudio("Sound/System/back");
        if (backBtn.gameObject.activeInHierarchy)
        {
            backBtn.onClick.Invoke();
        }
        else
        {
            CloseChat();
        }
    }

    /// <summary>
    /// A Screen_PartII tap switches to voice mode if needed, then toggles recording. A "hold to
    /// speak" label starts a recording, and any other label stops it, sending or cancelling
    /// according to the label. It is ignored while typing.
    /// </summary>
    public override void FingerDownII(int nFingerClick, int nID)
    {
        if (PlatformAdaptManage.GetInstance.IsInInput)
        {
            return;
        }
        if (!recordVoice.gameObject.activeInHierarchy)
        {
            toVoiceButton.onClick.Invoke();
        }
        if (recordText.text == "按住说话" || recordText.text == "Hold to speak")
        {
            OnStartRecordVoice();
        }
        else
        {
            OnStopRecordVoice();
        }
    }

    /// <summary>
    /// Lifting a finger on Screen_PartII switches to text mode and focuses the input field after a
    /// spoken prompt. In private chat it first requires a partner id of at least 10, otherwise it
    /// only shows a message.
    /// </summary>
    public override void FingerUpII(int nFingerClick, int nID)
    {
        if (PlatformAdaptManage.GetInstance.IsInInput)
        {
            return;
        }
        bool valid = true;
        if (chatChannel == ChatChannelEnum.privatechat)
        {
            if (currentPrivateUserId >= 10)
            {
                for (ushort i = 0; i < privateChatList.Count; i++)
                {
                    if (privateChatList[i].senderID == currentPrivateUserId)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("与{0}聊天，请输入聊天消息", privateChatList[i].senderName), string.Format("Chatting with {0}, please enter message", privateChatList[i].senderName));
                        break;
                    }
                }
            }
            else
            {
                valid = false;
                GameBase.Msg("请先选择一个私聊对象", "Please select a private chat target first");
                return;
            }
        }
        else
        {
            PlatformAdaptManage.GetInstance.PlayTextSound("请输入聊天消息", "Please enter chat message");
        }

        if (valid)
        {
            toTextButton.onClick.Invoke();
            PlatformAdaptManage.GetInstance.ActiveInputField(chatInputField);
        }
    }

    /// <summary>
    /// The two-finger gesture acts on the last message read aloud in any history list except system
    /// and the session list. curType picks the action and curValue supplies its argument.
    /// </summary>
    public override void TwoFingersUp(int nFingerClick, int nID)
    {
        Debug.Log("---ScreenI Two Fingers Up---");
        if (IsFocusBelongToParent(broadChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(teamChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(factionChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(worldChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(mapChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(privateChannelBodyMenuId, ScreenArea.Screen_PartI))
        {
            if (curType == (byte)MessageTag.Mt_Audio)
            {
                GameEnvironment.GetInstance.VoiceDownloadRecord(curValue);
            }
            else if (curType == (byte)MessageTag.Mt_RedBag)
            {
                HongBaoEnc.GetHongBaoMoney(curValue, 0);
            }
            else if (curType == (byte)MessageTag.Mt_ViewPlayerAttr)
            {
                CreateRoleEnc.ViewPlayerAttr(int.Parse(curValue));
            }
            else if (curType == (byte)MessageTag.Mt_QuitTeam)
            {
                TeamEnc.JoinTeam(int.Parse(curValue));
            }
            else if (curType == (byte)MessageTag.Mt_ViewPlayerBattle)
            {
                ChatEnc.ViewShareBattle(UInt32.Parse(curValue));
            }
        }
    }

    /// <summary>
    /// Set by the dynamic element callbacks in AddTts. curChatInfo changes on every callback, while
    /// curType and curValue change only when an item is read aloud, so they describe the last
    /// spoken item.
    /// </summary>
    ChatInfo curChatInfo;
    byte curType;
    string curValue;

    /// <summary>
    /// F1 opens presets. F2 leaves the input field and starts a voice recording. Space runs the
    /// same actions as the two-finger gesture, and Delete withdraws. Ctrl+F3 and Ctrl+F4 toggle the
    /// team voice flags and are checked independently of the chain above.
    /// </summary>
    public override void KeyBoardEvent()
    {
        base.KeyBoardEvent();
        if (Input.GetKeyDown(KeyCode.F1))
        {
            presetButton.onClick.Invoke();
        }
        else if (Input.GetKeyDown(KeyCode.F2))
        {
            if (PlatformAdaptManage.GetInstance.IsInInput)
            {
                chatInputField.DeactivateInputField();
                PlatformAdaptManage.GetInstance.IsInInput = false;
            }
            toVoiceButton.onClick.Invoke();
            OnStartRecordVoice();
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            if ((!PlatformAdaptManage.GetInstance.IsInInput) && (IsFocusBelongToParent(broadChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(teamChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(factionChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(worldChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(mapChannelMenuId, ScreenArea.Screen_PartI) || IsFocusBelongToParent(privateChannelBodyMenuId, ScreenArea.Screen_PartI)))
            {
                if (curType == (byte)MessageTag.Mt_Audio)
                {
                    GameEnvironment.GetInstance.VoiceDownloadRecord(curValue);
                }
                else if (curType == (byte)MessageTag.Mt_RedBag)
                {
                    HongBaoEnc.GetHongBaoMoney(curValue, 0);
                }
                else if (curType == (byte)MessageTag.Mt_ViewPlayerAttr)
                {
                    CreateRoleEnc.ViewPlayerAttr(int.Parse(curValue));
                }
                else if (curType == (byte)MessageTag.Mt_QuitTeam)
                {
                    TeamEnc.JoinTeam(int.Parse(curValue));
                }
                else if (curType == (byte)MessageTag.Mt_ViewPlayerBattle)
                {
                    ChatEnc.ViewShareBattle(UInt32.Parse(curValue));
                }
            }
        }
        else if (Input.GetKeyDown(KeyCode.Delete))
        {
            WithDraw();
        }
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.F3))
            {
                AudioManager.PlayAudio("Sound/System/switch");
                Global.GetInstance.Fairyland.IsJoinTeamVoice = !Global.GetInstance.Fairyland.IsJoinTeamVoice;
            }
            else if (Input.GetKeyDown(KeyCode.F4))
            {
                AudioManager.PlayAudio("Sound/System/switch");
                Global.GetInstance.Fairyland.IsOpenTeamVoiceMic = !Global.GetInstance.Fairyland.IsOpenTeamVoiceMic;
            }
        }
    }

    /// <summary>
    /// Registers seven Screen_PartII channel entries, whose order (team, faction, world,
    /// cross-server, private, broadcast, system) gives the positions 0 to 6 used by
    /// SetCurrentSound. It then registers one Screen_PartI dynamic element per list and keeps its
    /// id.
    /// </summary>
    public void AddTts()
    {
        CreateMainMenuElement("队伍频道", "Team Channel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                teamToggle.isOn = true;
            }
        },ScreenArea.Screen_PartII);

        CreateMainMenuElement("帮派频道", "Gang Channel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                factionToggle.isOn = true;
            }
        },ScreenArea.Screen_PartII);

        CreateMainMenuElement("世界频道", "World Channel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                worldToggle.isOn = true;
            }
        },ScreenArea.Screen_PartII);

        CreateMainMenuElement("跨服频道", "Cross-Server Channel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                mapToggle.isOn = true;
            }
        },ScreenArea.Screen_PartII);

        // Selecting private while a partner is chosen replaces the spoken entry text with the
        // partner's name.
        CreateMainMenuElement("私聊频道", "Private Channel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                privateToggle.isOn = true;
                if (currentPrivateUserId > 0)
                {
                    for (ushort i = 0; i < privateChatList.Count; i++)
                    {
                        if (privateChatList[i].senderID == currentPrivateUserId)
                        {
                            if (PlatformAdaptManage.GetInstance.UseEnglish)
                            {
                                cb.SoundString = string.Format("Private chat channel, chatting with {0}", privateChatList[i].senderName);
                            }
                            else
                            {
                                cb.SoundString = string.Format("私聊频道，正在与{0}聊天", privateChatList[i].senderName);
                            }
                        }
                    }
                }

            }
        },ScreenArea.Screen_PartII);

        CreateMainMenuElement("广播频道", "Broadcast Channel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                broadToggle.isOn = true;
            }
        },ScreenArea.Screen_PartII);

        CreateMainMenuElement("系统频道", "System Channel", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                systemToggle.isOn = true;
            }
        },ScreenArea.Screen_PartII);

        SetCurrentSound(0, 0, ScreenArea.Screen_PartII);

        // param.Index indexes broadChatList directly, so list order and element order must match.
        // Speech is built as senderName plus a separator or action phrase plus content. The
        // separator defaults to a full-width colon.
        broadChannelMenuId = CreateMainDynamicElement("广播频道聊天记录", "Broadcast Channel History", (DGCallbackParams param) =>
        {
            ChatInfo chatInfo = broadChatList[param.Index];
            curChatInfo = chatInfo;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string name = "：";
                string msgContent = chatInfo.msg;
                curType = chatInfo.type;
                if (chatInfo.bIsVoice)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a voice message" : "发送了一条语音消息";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsRedPaper)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a red packet" : "发送了一个红包";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsAttr)
                {
                    curValue = chatInfo.senderId.ToString();
                }
                else if (chatInfo.msg.Contains("@BGM"))
                {
                    int index = chatInfo.msg.LastIndexOf("@BGM");
                    name = chatInfo.msg.Remove(index);
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else
                {
                    curValue = null;
                }
                // The time is appended without zero padding. For example, 9:05 is read as ", 9:5"
                // in English.
                if (GamePrefs.IsSpeakTime)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        msgContent += string.Format(", {0}:{1}", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                    else
                    {
                        msgContent += string.Format("，{0}点{1}分", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{2}", chatInfo.senderName, name, msgContent), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // The function action requests role info only for real players other than the
                // player, since sender id 0 is excluded.
                if (chatInfo.senderId > 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
                {
                    ChatEnc.ReqRoleInfo(chatInfo.senderId);
                }
            }
        }, broadChatList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:broadChatListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);

        // Shared by the session and body element callbacks. It records the last session row
        // activated, so the body's down action returns focus to that row. It stays -1 until a
        // session is activated.
        int privateIndex = -1;

        // The function action opens a session by finding the head row named after the partner id
        // and clicking it, as AddPrivateChat does.
        privateChannelMenuId = CreateMainDynamicElement("私聊频道聊天会话", "Private Chat Sessions", (DGCallbackParams param) =>
        {
            PrivateChatInfo chatInfo = privateChatList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(chatInfo.senderName, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {                
                foreach (Transform temp in privateChatHeadListUIWrapContent.GetComponentsInChildren<Transform>())
                {
                    if (temp.name == chatInfo.senderID.ToString())
                    {
                        temp.GetComponent<Button>().onClick.Invoke();
                        break;
                    }
                }
                privateIndex = param.Index;
            }
        }, privateChatList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:privateChatHeadListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);

        // Reads privateBodyList, which holds the open partner's messages. For a self-sent
        // attribute link, curValue is the player's own role id.
        privateChannelBodyMenuId = CreateMainDynamicElement("私聊频道聊天信息", "Private Chat Messages", (DGCallbackParams param) =>
        {
            ChatInfo chatInfo = privateBodyList[param.Index];
            curChatInfo = chatInfo;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                curType = chatInfo.type;
                string name = "：";
                string msgContent = chatInfo.msg;
                if (chatInfo.bIsVoice)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a voice message" : "发送了一条语音消息";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsAttr)
                {
                    if (chatInfo.privateIsSelf)
                    {
                        curValue = Global.GetInstance.Fairyland.RoleId.ToString();
                    }
                    else
                    {
                        curValue = chatInfo.senderId.ToString();
                    }
                }
                else
                {
                    curValue = null;
                }
                if (GamePrefs.IsSpeakTime)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        msgContent += string.Format(", {0}:{1}", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                    else
                    {
                        msgContent += string.Format("，{0}点{1}分", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{2}", chatInfo.senderName, name, msgContent), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                if (chatInfo.senderId > 0 && !chatInfo.privateIsSelf)
                {
                    ChatEnc.ReqRoleInfo(chatInfo.senderId);
                }
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // The down action closes the conversation through the back button and refocuses
                // the session list at the row opened last.
                backBtn.onClick.Invoke();
                JumpToLayer(privateChannelMenuId, privateIndex, ScreenArea.Screen_PartI);
            }
        }, privateBodyList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:privateChatBodyListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);

        // For bIsHudong messages both the name and the separator are dropped, so only the message
        // content is spoken.
        teamChannelMenuId = CreateMainDynamicElement("队伍频道聊天记录", "Team Channel History", (DGCallbackParams param) =>
        {
            ChatInfo chatInfo = teamChatList[param.Index];
            curChatInfo = chatInfo;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string name = "：";
                string msgContent = chatInfo.msg;
                curType = chatInfo.type;
                if (chatInfo.bIsVoice)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a voice message" : "发送了一条语音消息";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsAttr)
                {
                    curValue = chatInfo.senderId.ToString();
                }
                else
                {
                    curValue = null;
                }
                string senderName = chatInfo.senderName;
                if (chatInfo.bIsHudong)
                {
                    name = "";
                    senderName = "";
                }
                if (GamePrefs.IsSpeakTime)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        msgContent += string.Format(", {0}:{1}", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                    else
                    {
                        msgContent += string.Format("，{0}点{1}分", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{2}", senderName, name, msgContent), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                if (chatInfo.senderId > 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
                {
                    ChatEnc.ReqRoleInfo(chatInfo.senderId);
                }
            }
        }, teamChatList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:teamChatListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);

        // Faction items from sender id 0 are spoken as "System" instead of a name. Red packets and
        // shared battles replace the content with a fixed phrase and keep the raw msg in curValue.
        factionChannelMenuId = CreateMainDynamicElement("帮派频道聊天记录", "Gang Channel History", (DGCallbackParams param) =>
        {
            ChatInfo chatInfo = factionChatList[param.Index];
            curChatInfo = chatInfo;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string name = "：";
                string msgContent = chatInfo.msg;
                curType = chatInfo.type;
                if (chatInfo.bIsVoice)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a voice message" : "发送了一条语音消息";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsRedPaper)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a red packet" : "发送了一个红包";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsAttr)
                {
                    curValue = chatInfo.senderId.ToString();
                }
                else if (chatInfo.bIsBattle)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Shared a battle" : "分享了一场战斗";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else
                {
                    curValue = null;
                }
                string senderName = chatInfo.senderName;
                if (chatInfo.bIsHudong)
                {
                    name = "";
                    senderName = "";
                }
                if (GamePrefs.IsSpeakTime)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        msgContent += string.Format(", {0}:{1}", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                    else
                    {
                        msgContent += string.Format("，{0}点{1}分", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{2}", chatInfo.senderId == 0 ? (PlatformAdaptManage.GetInstance.UseEnglish ? "System" : "系统") : senderName, name, msgContent), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                if (chatInfo.senderId > 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
                {
                    ChatEnc.ReqRoleInfo(chatInfo.senderId);
                }
            }
        }, factionChatList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:factionChatListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);

        // Team invitations put the sender id in curValue. World items are otherwise spoken like
        // faction items, including the "System" name for sender id 0.
        worldChannelMenuId = CreateMainDynamicElement("世界频道聊天记录", "World Channel History", (DGCallbackParams param) =>
        {
            ChatInfo chatInfo = worldChatList[param.Index];
            curChatInfo = chatInfo;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string name = "：";
                string msgContent = chatInfo.msg;
                curType = chatInfo.type;
                if (chatInfo.bIsVoice)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a voice message" : "发送了一条语音消息";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsRedPaper)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a red packet" : "发送了一个红包";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsAttr)
                {
                    curValue = chatInfo.senderId.ToString();
                }
                else if (chatInfo.bIsTeam)
                {
                    curValue = chatInfo.senderId.ToString();
                }
                else if (chatInfo.bIsBattle)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Shared a battle" : "分享了一场战斗";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else
                {
                    curValue = null;
                }
                string senderName = chatInfo.senderName;
                if (chatInfo.bIsHudong)
                {
                    name = "";
                    senderName = "";
                }
                if (GamePrefs.IsSpeakTime)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        msgContent += string.Format(", {0}:{1}", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                    else
                    {
                        msgContent += string.Format("，{0}点{1}分", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{2}", chatInfo.senderId == 0 ? (PlatformAdaptManage.GetInstance.UseEnglish ? "System" : "系统") : senderName, name, msgContent), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                if (chatInfo.senderId > 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
                {
                    ChatEnc.ReqRoleInfo(chatInfo.senderId);
                }
            }
        }, worldChatList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:worldChatListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);

        // The cross-server function action passes the sender name with the role-info request, as
        // the row click does.
        mapChannelMenuId = CreateMainDynamicElement("跨服频道聊天记录", "Cross-Server Channel History", (DGCallbackParams param) =>
        {
            ChatInfo chatInfo = mapChatList[param.Index];
            curChatInfo = chatInfo;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string name = "：";
                string msgContent = chatInfo.msg;
                curType = chatInfo.type;
                if (chatInfo.bIsVoice)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a voice message" : "发送了一条语音消息";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsRedPaper)
                {
                    name = PlatformAdaptManage.GetInstance.UseEnglish ? " Sent a red packet" : "发送了一个红包";
                    msgContent = "";
                    curValue = chatInfo.msg;
                }
                else if (chatInfo.bIsAttr)
                {
                    curValue = chatInfo.senderId.ToString();
                }
                else
                {
                    curValue = null;
                }
                if (GamePrefs.IsSpeakTime)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        msgContent += string.Format(", {0}:{1}", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                    else
                    {
                        msgContent += string.Format("，{0}点{1}分", chatInfo.dateTimeLocal.Hour, chatInfo.dateTimeLocal.Minute);
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}{2}", chatInfo.senderName, name, msgContent), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                if (chatInfo.senderId > 0 && chatInfo.senderId != Global.GetInstance.Fairyland.RoleId)
                {
                    ChatEnc.ReqRoleInfo(chatInfo.senderId,chatInfo.senderName);
                }
            }
        }, mapChatList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:mapChatListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);

        // System messages are spoken after passing through GlobalMethod.GetRichTextString, with
        // hour, minute and second taken from dateTime. This element has no function action.
        systemChannelMenuId = CreateMainDynamicElement("系统频道聊天记录", "System Channel History", (DGCallbackParams param) =>
        {
            ChatInfo chatInfo = systemChatList[param.Index];
            curChatInfo = chatInfo;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string msgContent = GlobalMethod.GetRichTextString(chatInfo.msg);
                if (GamePrefs.IsSpeakTime)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        msgContent += string.Format(", {0}:{1}:{2}", chatInfo.dateTime.Hour, chatInfo.dateTime.Minute, chatInfo.dateTime.Second);
                    }
                    else
                    {
                        msgContent += string.Format("，{0}点{1}分{2}秒", chatInfo.dateTime.Hour, chatInfo.dateTime.Minute, chatInfo.dateTime.Second);
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(msgContent, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
        }, systemChatList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,UIObject:systemChatListUIWrapContent,ctrl: GesturesElementControl.GEC_LR_SKIP);
    }
}

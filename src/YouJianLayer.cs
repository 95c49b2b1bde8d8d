/*
 * Runs the mail screen: it asks the server for mail, keeps the result in mailInfoList and shows it
 * in a recycling scroll view, where each row is bound by OnInitializeItem. Clicking a row sends an
 * open request, and ShowDetail then fills the detail panel, its two buttons and its nine
 * attachment slots from a content packet. Status 0, 1 and 2 drive each row's colour and label, and
 * the three counters. The public DelOneMail, AfterGetReward and RefreshMailList change the list
 * and rebuild the view. AddComponentTts builds a spoken gesture menu that reads the same UI
 * objects and acts by invoking the visible buttons. It passes mailInfoList and myUIWrapContent, so
 * it depends on Init having created them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YouJianLayer : GameBase
{
    /// <summary>
    /// Searches mailInfoList in order by EmailUUID and returns the first match, or null when no
    /// mail has that UUID.
    /// </summary>
    public MailInfo_Packet FindMail(string uuid)
    {
        return mailInfoList.Find((MailInfo_Packet item) => item.EmailUUID == uuid);
    }

    [SerializeField]
    private Button CloseButton;
    /// <summary>
    /// The one list behind the rows, the counters and the spoken list menu. RefreshMailList refills
    /// this same object instead of replacing it, so the reference given to CreateMainDynamicElement
    /// keeps seeing changes.
    /// </summary>
    private List<MailInfo_Packet> mailInfoList;

    /// <summary>
    /// Recycling scroll view found under Bg/MailList/Viewport. It calls OnInitializeItem for each
    /// row it binds.
    /// </summary>
    private UIWarpContent myUIWrapContent;

    [SerializeField]
    private Button deletedAll;

    [SerializeField]
    private Button deletedThis;

    [SerializeField]
    private Button rewardAll;

    /// <summary>
    /// UUID of the mail last opened by a row click. It stays empty until the first click, and
    /// OndeletedThisClick sends whatever value it holds.
    /// </summary>
    private string selectUUID = "";

    [SerializeField]
    private Text unreadMailText, notReceiveMailText, readMailText;

    [SerializeField]
    private Sprite xianbiSprite, xianshiSprite, lingshiSprite, xunzhangSprite;

    /// <summary>
    /// Attachments of the mail last shown by ShowDetail. The spoken attachment slots use it to tell
    /// currency entries (negative id) from items.
    /// </summary>
    private List<MailRewardItem_Packet> itemList;
    public List<MailRewardItem_Packet> ItemList => itemList;

    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Mail");
    }

    /// <summary>
    /// The list and the scroll view binding are set up before the server request goes out.
    /// </summary>
    public override void Init()
    {
        CloseButton.onClick.AddListener(() => OnCloseButtonClick());
        deletedAll.onClick.AddListener(OndeletedAllClick);
        deletedThis.onClick.AddListener(OndeletedThisClick);
        rewardAll.onClick.AddListener(OnRewardAllClick);
        mailInfoList = new List<MailInfo_Packet>();
        myUIWrapContent = transform.Find("Bg/MailList/Viewport").GetComponent<UIWarpContent>();
        myUIWrapContent.onInitializeItem = OnInitializeItem;
        YoujianLogicEnc.ReqHomeYoujian();
    }

    /// <summary>
    /// A null argument keeps the current contents, which is how DelOneMail and AfterGetReward
    /// redraw after editing the list locally. The method then recounts, rebuilds the scroll view
    /// with Count rows from index 0, hides the detail panel and moves spoken focus to menu id 0.
    /// </summary>
    public void RefreshMailList(List<MailInfo_Packet> mailList = null)
    {
        if (mailList != null)
        {
            mailInfoList.Clear();
            mailInfoList.AddRange(mailList);
        }

        RefreshReadNums();

        myUIWrapContent.ClearAll();
        myUIWrapContent.Init(mailInfoList.Count, 0);
        transform.Find("Bg/MailContent/Content").gameObject.SetActive(false);
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }

    public void RefreshReadNums()
    {
        int noReadNums = 0;
        int noTakeNums = 0, takedNums = 0;
        // Status 0 counts as unread and 1 as unclaimed. Any other value goes to the third counter.
        // Statuses {0, 1, 2, 2} give 1, 1 and 2.
        foreach (MailInfo_Packet TempMail in mailInfoList)
        {
            if (TempMail.Status == 0)
                noReadNums += 1;
            else if (TempMail.Status == 1)
                noTakeNums += 1;
            else
                takedNums += 1;
        }
        unreadMailText.text = noReadNums.ToString();
        notReceiveMailText.text = noTakeNums.ToString();
        readMailText.text = takedNums.ToString();
    }

    /// <summary>
    /// Binds a reused row object to mailInfoList[dataIndex]. The click handler captures this
    /// mailInfo and this go, so a click updates the mail and the row it was bound with.
    /// </summary>
    void OnInitializeItem(GameObject go, int dataIndex)
    {
        MailInfo_Packet mailInfo = mailInfoList[dataIndex];
        go.transform.Find("mailTitleText").GetComponent<Text>().text = mailInfo.Title;
        bool useEn = PlatformAdaptManage.GetInstance.UseEnglish;
        if (mailInfo.Status == 2)
        {
            //状态2是已领取
            go.transform.Find("mailNatureText").GetComponent<Text>().color = Color.green;
            go.transform.Find("mailNatureText").GetComponent<Text>().text = useEn ? "Claimed" : "已领取";
        }
        else if (mailInfo.Status == 1)
        {
            //状态1是已读未领取
            go.transform.Find("mailNatureText").GetComponent<Text>().color = Color.yellow;
            go.transform.Find("mailNatureText").GetComponent<Text>().text = useEn ? "Unclaimed" : "未领取";
        }
        else
        {
            //其余状态是未读
            go.transform.Find("mailNatureText").GetComponent<Text>().color = Color.red;
            go.transform.Find("mailNatureText").GetComponent<Text>().text = useEn ? "Unread" : "未读";
        }


        // Listeners from earlier bindings are removed before the one for this binding is added,
        // so a reused row keeps a single handler.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(() =>
           {
               // A click on a different mail, or on the same mail while the detail panel is
               // hidden, opens that mail. A click on the mail that is already open only moves
               // spoken focus to the body menu.
               if (selectUUID != mailInfo.EmailUUID || !transform.Find("Bg/MailContent/Content").gameObject.activeSelf)
               {
                   mailIndex = dataIndex;
                   selectUUID = mailInfo.EmailUUID;
                   // Marking a mail read changes only the local list and this row. The counters
                   // are not recounted here; ShowDetail does that.
                   if (mailInfo.Status == 0)
                   {
                       //状态0。未读变已读

                       mailInfo.Status = 1;
                       go.transform.Find("mailNatureText").GetComponent<Text>().color = Color.yellow;
                       go.transform.Find("mailNatureText").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Unclaimed" : "未领取";
                   }
                   // The detail panel is not filled here. ShowDetail fills it from a content
                   // packet.
                   YoujianLogicEnc.ReqOpenHomeMail(mailInfo.EmailUUID);
               }
               else
               {
                   JumpToLayer(bodyMenuId, 0, ScreenArea.Screen_PartI, true);
               }
           });
    }

    /// <summary>
    /// Stores the attachments, sets the state of both buttons from the packet status, rebinds the
    /// buttons, writes the title, time and body, fills the attachment slots, recounts the mail and
    /// moves spoken focus to the body menu.
    /// </summary>
    public void ShowDetail(MailContentBase_Packet contentPacket)
    {
        itemList = contentPacket.itemList;
        transform.Find("Bg/MailContent/Content").gameObject.SetActive(true);
        Button getAndDelBtn = transform.Find("Bg/MailContent/Content/GetAndDelBtn").GetComponent<Button>();
        Button getRewardBtn = transform.Find("Bg/MailContent/Content/GetRewardBtn").GetComponent<Button>();
        if (contentPacket.Status == 2)
        {
            getAndDelBtn.interactable = false;
            getRewardBtn.interactable = false;

            // mailIndex comes from the last row click, so this assumes the packet belongs to that
            // row.
            mailInfoList[mailIndex].Status = 2;
            // Scroll rows are named by index. If the recycled list has moved the row away, Find
            // returns null and the row is recoloured when it is bound again.
            var trans = myUIWrapContent.transform.Find(string.Format("Content/ScrollItem{0}", mailIndex));

            if (trans != null)
            {
                trans.Find("mailNatureText").GetComponent<Text>().color = Color.green;
                trans.Find("mailNatureText").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取";
            }
        }
        else
        {
            getAndDelBtn.interactable = true;
            getRewardBtn.interactable = true;
        }
        // Listeners are cleared before each bind so that repeated ShowDetail calls do not stack
        // handlers from earlier mails.
        getAndDelBtn.onClick.RemoveAllListeners();
        getAndDelBtn.onClick.AddListener(() =>
        {
            // The status check is repeated inside the handler because onClick.Invoke runs
            // listeners even when the button is not interactable. The handler checks the packet
            // captured when the panel was shown.
            if (contentPacket.Status == 2)
            {
                Msg("已领过奖励", "Rewards already claimed");
                return;
            }
            else
            {
                // The mail is removed locally and the view is rebuilt before the claim-and-delete
                // request is sent.
                DelOneMail(contentPacket.EmailUUID);
                YoujianLogicEnc.ReqGetAndDelHomeMail(contentPacket.EmailUUID);
            }
        });

        getRewardBtn.onClick.RemoveAllListeners();
        getRewardBtn.onClick.AddListener(() =>
        {
            if (contentPacket.Status == 2)
            {
                Msg("已领过奖励", "Rewards already claimed");
                return;
            }
            YoujianLogicEnc.ReqGetRewardHomeMail(contentPacket.EmailUUID);
        });
        transform.Find("Bg/MailContent/Content/Title").GetComponent<Text>().text = contentPacket.Title;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // No year is shown. A time of 14:05 on 7 March gives "03-07 14:05" in English and
            // "03月07日14时05分" otherwise.
            transform.Find("Bg/MailContent/Content/Time").GetComponent<Text>().text = contentPacket.SendDateTime.ToString("MM-dd HH:mm");
        }
        else
        {
            transform.Find("Bg/MailContent/Content/Time").GetComponent<Text>().text = contentPacket.SendDateTime.ToString("MM月dd日HH时mm分");
        }

        transform.Find("Bg/MailContent/Content/ContentBg/Text").GetComponent<Text>().text = contentPacket.Content;

        // Names for the four negative currency ids (-1 to -4). Positive ids take their names and
        // icons from HomeItemData.
        Dictionary<int, string> itemHash = new Dictionary<int, string>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            itemHash[-1] = "Coins"; //"仙币";
            itemHash[-2] = "Immortal Stones"; //"仙石";
            itemHash[-3] = "Spirit Stones"; //"灵石";
            itemHash[-4] = "Adventure Medals"; //"冒险勋章";
        }
        else
        {
            itemHash[-1] = "仙币";
            itemHash[-2] = "仙石";
            itemHash[-3] = "灵石";
            itemHash[-4] = "冒险勋章";
        }

        // There are always nine fixed slots, named "0" to "8". Slots at or past itemList.Count are
        // blanked. With three attachments, slots 0 to 2 are filled and 3 to 8 are cleared;
        // attachments past the ninth are not shown.
        for (short i = 0; i < 9; i++)
        {
            Transform itemTrans = transform.Find(string.Format("Bg/MailContent/Content/ItemList/Viewport/Content/{0}", i));
            if (i >= contentPacket.itemList.Count)
            {
                itemTrans.Find("Image").gameObject.SetActive(false);
                itemTrans.Find("Num").GetComponent<Text>().text = "";
                itemTrans.Find("Name").GetComponent<Text>().text = "";
                continue;
            }
            MailRewardItem_Packet rewardItem = contentPacket.itemList[i];
            if (rewardItem.itemId > 0)
            {
                // The sprite is set and the Image shown inside the load callback, while the number
                // and name are set right away.
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(rewardItem.itemId).ToString(), (obj) =>
                {
                    itemTrans.Find("Image").GetComponent<Image>().sprite = obj as Sprite;
                    itemTrans.Find("Image").gameObject.SetActive(true);
                });
                itemTrans.Find("Num").GetComponent<Text>().text = rewardItem.itemNum.ToString();
                itemTrans.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(rewardItem.itemId);
            }
            else
            {
                // Negative ids use the four serialized sprites instead of loaded icons.
                if (rewardItem.itemId == -1)
                {
                    itemTrans.Find("Image").GetComponent<Image>().sprite = xianbiSprite;
                }
                else if (rewardItem.itemId == -2)
                {
                    itemTrans.Find("Image").GetComponent<Image>().sprite = xianshiSprite;
                }
                else if (rewardItem.itemId == -3)
                {
                    itemTrans.Find("Image").GetComponent<Image>().sprite = lingshiSprite;
                }
                else if (rewardItem.itemId == -4)
                {
                    itemTrans.Find("Image").GetComponent<Image>().sprite = xunzhangSprite;
                }
                itemTrans.Find("Image").gameObject.SetActive(true);
                itemTrans.Find("Num").GetComponent<Text>().text = rewardItem.itemNum.ToString();
                itemTrans.Find("Name").GetComponent<Text>().text = itemHash[rewardItem.itemId];
            }
        }
        RefreshReadNums();
        JumpToLayer(bodyMenuId, 0, ScreenArea.Screen_PartI, true);
    }

    void OndeletedAllClick()
    {
        if (mailInfoList.Count == 0)
        {
            return;
        }
        // The dialog callback ignores inputPassword and only sends the request. The local list is
        // not changed here.
        Global.GetInstance.Fairyland.UseItemPasswordSure("你确定要删除所有已读邮件吗？", new Action<string>((inputPassword) =>
        {
            YoujianLogicEnc.ReqDelAllHomeMail();
        }), false, "Are you sure you want to delete all read mails?");
    }
    void OndeletedThisClick()
    {
        if (mailInfoList.Count == 0)
        {
            return;
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure("你确定要删除当前邮件吗？", new Action<string>((inputPassword) =>
        {
            // Sends selectUUID, the last opened mail, even if the detail panel has since been
            // hidden.
            YoujianLogicEnc.ReqDelOneHomeMail(selectUUID);
        }), false, "Are you sure you want to delete this mail?");
    }

    void OnRewardAllClick()
    {
        if (mailInfoList.Count == 0)
        {
            return;
        }
        // After confirmation, sends a single request that claims all mail rewards.
        CreateMakeSure("你确定一键领取邮件奖励吗？", () =>
        {
            YoujianLogicEnc.ReqDelAllHomeMail_PLUS();
        }, null, "Are you sure you want to claim all mail rewards?");
    }

    /// <summary>
    /// A uuid that is not found still redraws the list, moves focus to the list menu and plays the
    /// success message.
    /// </summary>
    public void DelOneMail(string uuid)
    {
        var mail = FindMail(uuid);
        if (mail != null)
        {
            mailInfoList.Remove(mail);
        }
        RefreshMailList();
        JumpToLayer(mailListMenuId, 0, ScreenArea.Screen_PartI, true);
        PlatformAdaptManage.GetInstance.PlayTextSound("删除邮件成功", "Mail deleted successfully");
    }

    /// <summary>
    /// Marks the mail claimed (status 2) locally and asks to open it again. RefreshMailList then
    /// hides the detail panel after that request has been sent.
    /// </summary>
    public void AfterGetReward(string uuid)
    {
        var mail = FindMail(uuid);
        if (mail != null)
        {
            mail.Status = 2;
            YoujianLogicEnc.ReqOpenHomeMail(uuid);
        }
        RefreshMailList();
        JumpToLayer(mailListMenuId, 0, ScreenArea.Screen_PartI, true);
        Msg("成功领取邮件奖励", "Rewards claimed successfully");
    }

    public void OnCloseButtonClick()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Menu ids that AddComponentTts assigns; both stay 0 until it runs. mailIndex is the data
    /// index of the last clicked row, which ShowDetail uses to update that row.
    /// </summary>
    private int bodyMenuId = 0, mailListMenuId = 0;
    int mailIndex = 0;

    /// <summary>
    /// Builds the spoken menu: a dynamic list over mailInfoList, then the counters, claim-all and
    /// delete-all elements, and a body menu. The body menu holds the content text, the send time,
    /// an attachment list with nine slots, and the claim-and-delete, claim and delete actions.
    /// </summary>
    public override void AddComponentTts()
    {
        mailListMenuId = CreateMainDynamicElement("邮件", "Mail", delegate (DGCallbackParams param)
        {
            MailInfo_Packet packet = mailInfoList[param.Index];
            // Speaks "title-status" using the same status mapping as the rows. A function action
            // clicks the bound row object named ScrollItem{index}.
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string text = "";
                string en = "";
                if (mailInfoList[param.Index].Status == 2)
                {
                    text = "已领取";
                    en = "Claimed";
                }
                else if (mailInfoList[param.Index].Status == 1)
                {
                    text = "未领取";
                    en = "Unclaimed";
                }
                else
                {
                    text = "未读";
                    en = "Unread";
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}-{1}", mailInfoList[param.Index].Title, text), string.Format("{0}-{1}", mailInfoList[param.Index].Title, en));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                myUIWrapContent.transform.Find(string.Format("Content/ScrollItem{0}", param.Index)).GetComponent<EXUI>().onClick.Invoke();
            }
        }, mailInfoList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, UIObject: myUIWrapContent);
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            // Reads the counter labels, so it speaks the numbers RefreshReadNums last wrote.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = string.Format("Unread {0}, Unclaimed {1}, Read {2}", unreadMailText.text, notReceiveMailText.text, readMailText.text);
                else
                    cb.SoundString = string.Format("未读{0}，未领取{1}，已读{2}", unreadMailText.text, notReceiveMailText.text, readMailText.text);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MailNumberBg"));
        CreateMainMenuElement("一键领取页面所有邮件附件", "Claim all mail attachments on page", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, rewardAll);
        CreateMainMenuElement("删除所有已读邮件", "Delete all read mails", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, deletedAll);
        // Parent of every element of the detail panel. Row clicks and ShowDetail jump here.
        this.bodyMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        CreateMenuElement(bodyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/MailContent/Content/ContentBg/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // A down gesture returns to the list menu at its current item, which
                // GetCurrentSound gives.
                JumpToLayer(mailListMenuId, GetCurrentSound(mailListMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MailContent/Content/ContentBg"));
        CreateMenuElement(bodyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = "Sent at " + transform.Find("Bg/MailContent/Content/Time").GetComponent<Text>().text;
                else
                    cb.SoundString = "发送于" + transform.Find("Bg/MailContent/Content/Time").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(mailListMenuId, GetCurrentSound(mailListMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MailContent/Content/Time"));
        var itemListMenuId = CreateMenuElement(bodyMenuId, "附件列表", "Attachment List", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/MailContent/Content/ItemList"));
        for (int i = 0; i < 9; i++)
        {
            // A per-iteration copy, so that each slot's callback keeps its own index instead of
            // the loop variable.
            int index = i;
            CreateMenuElement(itemListMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string itemCount = null;
                    string itemName = transform.Find(string.Format("Bg/MailContent/Content/ItemList/Viewport/Content/{0}/Name", index)).GetComponent<Text>().text;
                    // ShowDetail blanks Name for unused slots, so an empty name is spoken as
                    // "Empty" or "空".
                    if (string.IsNullOrEmpty(itemName))
                    {
                        itemName = PlatformAdaptManage.GetInstance.UseEnglish ? "Empty" : "空";
                    }
                    else
                    {
                        // Currency entries speak name and number joined, as in "Coins50". Items
                        // add "个" in Chinese, so an item named X with 3 is spoken as "X3个".
                        if (itemList != null && itemList.Count > index && itemList[index].itemId < 0)
                        {
                            itemCount = transform.Find(string.Format("Bg/MailContent/Content/ItemList/Viewport/Content/{0}/Num", index)).GetComponent<Text>().text;
                        }
                        else
                        {
                            string itemNum = transform.Find(string.Format("Bg/MailContent/Content/ItemList/Viewport/Content/{0}/Num", index)).GetComponent<Text>().text;
                            if (PlatformAdaptManage.GetInstance.UseEnglish)
                                itemCount = itemNum;
                            else
                                itemCount = itemNum + "个";
                        }
                    }
                    cb.SoundString = itemName + itemCount;
                }
            }, ScreenArea.Screen_PartI, null, transform.Find(string.Format("Bg/MailContent/Content/ItemList/Viewport/Content/{0}", index)));
        }
        CreateMenuElement(bodyMenuId, "领取附件并删除邮件", "Claim attachment and delete mail", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                Button btn = transform.Find("Bg/MailContent/Content/GetAndDelBtn").GetComponent<Button>();
                // Invokes the button only when it is interactable, so the spoken action matches
                // the on-screen button.
                if (btn.interactable)
                    btn.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(mailListMenuId, GetCurrentSound(mailListMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MailContent/Content/GetAndDelBtn").GetComponent<Button>());
        CreateMenuElement(bodyMenuId, "领取附件", "Claim attachment", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                Button btn = transform.Find("Bg/MailContent/Content/GetRewardBtn").GetComponent<Button>();
                if (btn.interactable)
                    btn.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(mailListMenuId, GetCurrentSound(mailListMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MailContent/Content/GetRewardBtn").GetComponent<Button>());
        CreateMenuElement(bodyMenuId, "删除邮件", "Delete mail", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Invokes deletedThis without checking its state, so the same confirmation dialog
                // from OndeletedThisClick appears.
                deletedThis.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(mailListMenuId, GetCurrentSound(mailListMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, deletedThis);
    }
}

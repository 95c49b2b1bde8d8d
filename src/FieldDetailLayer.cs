/*
 * Shows one farm plot's seed, status and time left to mature, and offers the plant, water, feed,
 * pick and remove actions for it. Init wires the close and action buttons, and AddComponentTts
 * builds the spoken gesture menu over the same controls. UpdateFieldDetail then rewrites the
 * labels and button states from the home data, about once a second. Left and right finger gestures
 * move curLandID across the opened plots and redo the title, details and menu position. Both close
 * paths tell the manager layer which plot was last shown, after a 0.25 s delay, and destroy this
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FieldDetailLayer : GameBase
{
    /// <summary>
    /// Zero-based plot index, shown as curLandID + 1, so 0 reads as Field 1. Init reads it once for
    /// the title, and LandHandle keeps it between 0 and the opened count minus one.
    /// </summary>
    public int curLandID;
    /// <summary>
    /// Time of the last refresh. It starts at DateTime's default minimum, so the first UpdateAlways
    /// call refreshes at once.
    /// </summary>
    DateTime LastDateTime;

    Text seedName;
    Text status;
    Text leftTime;
    Button plant;
    Button water;
    Button feed;
    Button pick;
    Button weed;
    /// <summary>
    /// Menu id returned by CreateMainMenuElement in AddComponentTts. The tips and action entries
    /// are created under it, and every JumpToLayer in this class targets it.
    /// </summary>
    int part1MenuId;

    public override void Init()
    {
        transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(() => {
            ReturnManagerLayer();
            Destroy(gameObject);
        });

        seedName = transform.Find("SeedName").GetComponent<Text>();
        status = transform.Find("LandStatus").GetComponent<Text>();
        leftTime = transform.Find("MatureLeftTime").GetComponent<Text>();
        plant = transform.Find("PlantBtn").GetComponent<Button>();
        water = transform.Find("WaterBtn").GetComponent<Button>();
        feed = transform.Find("FeedBtn").GetComponent<Button>();
        pick = transform.Find("PickBtn").GetComponent<Button>();
        weed = transform.Find("WeedBtn").GetComponent<Button>();

        // Outside the player's own or a friend's home, no listeners are attached and the buttons
        // are hidden rather than only disabled.
        if (Global.GetInstance.Fairyland.IsMyHome() || Global.GetInstance.Fairyland.IsMyFriendHome())
        {
            plant.onClick.AddListener(OnPlant);
            water.onClick.AddListener(OnWater);
            feed.onClick.AddListener(OnFeed);
            pick.onClick.AddListener(OnPick);
            weed.onClick.AddListener(OnWeed);
        }
        else
        {
            plant.gameObject.SetActive(false);
            water.gameObject.SetActive(false);
            feed.gameObject.SetActive(false);
            pick.gameObject.SetActive(false);
            weed.gameObject.SetActive(false);
        }

        // The title is written only here and in LandHandle; for example, curLandID 2 gives Field
        // 3.
        transform.Find("Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Field {0}", curLandID + 1) :  string.Format("{0}号田园", curLandID + 1);
    }

    public override void UpdateAlways()
    {
        DateTime nowTime = DateTime.Now;
        // Limits refreshes to one per second. For example, with the last refresh at 10:00:00.4, a
        // call at 10:00:01.3 is 0.9 s later and skips, while one at 10:00:01.4 refreshes.
        if ((nowTime - LastDateTime).TotalSeconds >= 1)
        {
            LastDateTime = nowTime;
            UpdateFieldDetail();
        }
    }

    public void UpdateFieldDetail()
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        // IsMyField gates plant, feed and remove. While the plot is growing it also gates pick,
        // the other way round.
        bool isMyHome = home.IsMyField();
        LandInfoItem landItem = null;
        landItem = home.FindLandByID(curLandID);
        // A SeedID of 0 hides the seed label. OnFieldTipsText then leaves out the seed clause,
        // because it checks that label's active state.
        if (landItem.SeedID == 0)
        {
            seedName.gameObject.SetActive(false);
        }
        else
        {
            seedName.text = HomeItemData.GetInstance.GetItemName(landItem.SeedID);
            seedName.gameObject.SetActive(true);
        }

        //0空闲；1成长中；2已成熟
        if (landItem.Status == 0)
        {
            status.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Idle" : "空闲";
            leftTime.gameObject.SetActive(false);
            plant.interactable = isMyHome;
            water.interactable = false;
            feed.interactable = false;
            pick.interactable = false;
            weed.interactable = false;        
        }
        else if (landItem.Status == 1)
        {
            status.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Growing up" : "成长中";
            plant.interactable = false;
            water.interactable = true;
            feed.interactable = isMyHome;
            // While growing, pick is enabled only when the field is not the player's own, and
            // water is enabled for everyone.
            pick.interactable = !isMyHome;
            weed.interactable = isMyHome;

            if (landItem.MatureLeftTime <= 0)                     //时间到了或者没有时间
            {
                leftTime.text = "00:00:00";
            }
            else
            {
                // The uint cast is reached only for positive values, so a negative remaining time
                // never wraps to a huge number.
                string str = GlobalMethod.TransToLeftTimeFormatString2((uint)landItem.MatureLeftTime);
                leftTime.text = str;
            }

            leftTime.gameObject.SetActive(true);
        }
        else if (landItem.Status == 2)
        {
            status.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Mature" : "已成熟";
            leftTime.gameObject.SetActive(false);
            plant.interactable = false;
            water.interactable = false;
            feed.interactable = false;
            pick.interactable = true;
            weed.interactable = isMyHome;
        }
    }

    public void OnPlant()
    {
        // Plant and feed both open the SelectItem scene and pass the plot to
        // JiaYuanSelectItemLayer in the load callback, once the scene exists. The second argument
        // is 1 here and 2 in OnFeed.
        GameEnvironment.GetInstance.LoadScene("SelectItem", false, false, (GameObject one) => {
            GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanSelectItemLayer>("SelectItem").SetInfo(curLandID, 1, 0);
        });
    }

    public void OnWater()
    {
        // Sends the own-field request or the friend variant, depending on IsMyField at click time.
        if (Global.GetInstance.Fairyland.IsMyField())
        {
            HomeLogicEnc.LandWater(curLandID);
        }
        else
        {
            HomeLogicEnc.LandWaterFriend(curLandID);
        }
    }

    public void OnFeed()
    {
        GameEnvironment.GetInstance.LoadScene("SelectItem", false, false, (GameObject one) => {
            GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanSelectItemLayer>("SelectItem").SetInfo(curLandID, 2, 0);
        });
    }

    public void OnPick()
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        // The own-field pick is used on the player's field, or when ShareHome is nonzero and
        // equals FriendHomeId. Any other case plays the dog sound on the JiaYuanLayer tagged
        // 3DRoot, if it has one, and sends the friend pick.
        if (home.IsMyField() || (home.ShareHome != 0 && home.ShareHome == home.FriendHomeId))
        {
            HomeLogicEnc.LandPick(curLandID);
        }
        else
        {
            JiaYuanLayer jiayuan = GameObject.FindWithTag("3DRoot").GetComponent<JiaYuanLayer>();
            if (jiayuan != null)
            {
                jiayuan.PlayDogAudio();
            }
            HomeLogicEnc.LandPickFriend(curLandID);
        }
    }

    public void OnWeed()
    {
        // The remove request is sent only from inside the confirmation callback, and the string
        // that callback receives is not used.
        Global.GetInstance.Fairyland.UseItemPasswordSure("是否要铲除你的种植？", (string psd) => {
            HomeLogicEnc.LandWeed(curLandID);
        }, false, "Are you sure you want to remove your plant?");
    }

    

    public override void AddComponentTts()
    {
        // The main entry's callback is OnLeaveField, and its first child speaks OnFieldTipsText,
        // so the plot summary comes before the action entries.
        part1MenuId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnLeaveField), ScreenArea.Screen_PartI);
        CreateMenuElement(part1MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnFieldTipsText), ScreenArea.Screen_PartI, null, transform.Find("TextTips"));

        bool isMyHome = Global.GetInstance.Fairyland.IsMyField();
        if (Global.GetInstance.Fairyland.IsMyFriendHome() || Global.GetInstance.Fairyland.IsMyHome())
        {
            // The player's own field, or any nonzero ShareHome, gets all five action entries. A
            // friend's field otherwise offers only bless and pick.
            if (isMyHome || Global.GetInstance.Fairyland.ShareHome != 0)
            {
                CreateMenuElement(part1MenuId, "种植", "Plant", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, plant);
                CreateMenuElement(part1MenuId, "祝福", "Bless", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, water);
                CreateMenuElement(part1MenuId, "施水", "Water", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, feed);
                CreateMenuElement(part1MenuId, "采摘", "Pick", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, pick);
                CreateMenuElement(part1MenuId, "铲除", "Remove", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, weed);
            }
            else
            {
                CreateMenuElement(part1MenuId, "祝福", "Bless", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, water);
                CreateMenuElement(part1MenuId, "采摘", "Pick", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, pick);
            }
        }

        // The labels are filled before the jump, so the first spoken summary describes the current
        // plot rather than empty text.
        UpdateFieldDetail();
        JumpToLayer(part1MenuId, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Moves one plot right or left, clamped at both ends. For example, with 4 opened plots, right
    /// from 3 stays at 3 and left from 0 stays at 0. Nothing happens if the manager layer is not
    /// found.
    /// </summary>
    void LandHandle(bool isRlght)
    {
        JiaYuanManagerLayer jyManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");

        if (jyManager != null)
        {
            if (isRlght)
            {
                if (curLandID >= jyManager.GetOpendedNum - 1)
                {
                    curLandID = jyManager.GetOpendedNum - 1;
                }
                else
                {
                    ++curLandID;
                }
            }
            else
            {
                if (curLandID <= 0)
                {
                    curLandID = 0;
                }
                else
                {
                    --curLandID;
                }
            }

            AudioManager.PlayAudio("Sound/System/right_select", false);

            transform.Find("Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Field {0}", curLandID + 1) : string.Format("{0}号田园", curLandID + 1);

            // Details and menu position are redone after the move, so the spoken tips describe the
            // new plot.
            UpdateFieldDetail();
            JumpToLayer(part1MenuId, 0, ScreenArea.Screen_PartI);
        }
    }

    void ReturnManagerLayer()
    {
        // The manager layer receives curLandID 0.25 s later, while both callers destroy this
        // object straight away.
        AnimationMethod.GetInstance.DoInTime(() => {
            JiaYuanManagerLayer jyManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
            if (jyManager != null)
            {
                jyManager.ReturnManagerLayerHandle(curLandID);
            }
        }, 0.25f);
    }

    public override void FingerRightII(int nFingerClick, int nID)
    {
        LandHandle(true);
    }

    public override void FingerLeftII(int nFingerClick, int nID)
    {
        LandHandle(false);
    }

    void OnLeaveField(ref GesturesCb cb)
    {
        
        // Reads the status label, so it speaks whatever the last UpdateFieldDetail wrote there.
        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("田园{0}，{1}", curLandID + 1, transform.Find("LandStatus").GetComponent<Text>().text), string.Format("Field {0}, {1}", curLandID + 1, transform.Find("LandStatus").GetComponent<Text>().text));
        ReturnManagerLayer();
        Destroy(gameObject);
    }

    void OnFieldTipsText(ref GesturesCb cb)
    {
        // Only the sound-text update builds a string; other update types leave cb unchanged.
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            string soundString;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                soundString = string.Format("Field {0} {1}", curLandID + 1, status.text);

                // The active states mirror UpdateFieldDetail: the seed clause needs a nonzero
                // SeedID, and the time clause appears only while growing. A result might read
                // Field 3 Growing up, planted X, time left to mature 00:12:05.
                if (seedName.gameObject.activeInHierarchy)
                {
                    soundString = soundString + ", planted " + seedName.text;
                }

                if (leftTime.gameObject.activeInHierarchy)
                {
                    soundString = soundString + ", time left to mature " + leftTime.text;
                }

                cb.SoundString = soundString;
            }
            else
            {
                soundString = string.Format("{0}号田园{1}", curLandID + 1, status.text);

               if (seedName.gameObject.activeInHierarchy)
                {
                    soundString = soundString + "，种植了" + seedName.text;
                }

                if (leftTime.gameObject.activeInHierarchy)
                {
                    soundString = soundString + "，距离成熟还需时间" + leftTime.text;
                }

                cb.SoundString = soundString;
            }
        }
    }
}

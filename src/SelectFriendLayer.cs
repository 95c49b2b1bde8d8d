/*
 * Shows a scrolling picker over the shared friend list in Global.GetInstance.Fairyland.FriendList
 * and hands the chosen friend back through OnSelect. Init wires the close button and tells the
 * wrap content how many rows exist; the wrap content then calls OnInitializeFriendItem to fill
 * each row. AddComponentTts builds a spoken, gesture-driven list over the same data. A tap on a
 * row or a gesture activation invokes the callback and then destroys the layer. The close button
 * and FingerDown only destroy it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class SelectFriendLayer : GameBase
{
    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private UIWarpContent friendListUIWrapContent;
    /// <summary>
    /// Set only through OnSelect. If it is never set, a selection just closes the layer without
    /// reporting anything.
    /// </summary>
    private System.Action<FriendItem> onSelect;
    public System.Action<FriendItem> OnSelect { set => onSelect = value; }
    public override void Init()
    {
        closeButton.onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });

        friendListUIWrapContent.onInitializeItem = OnInitializeFriendItem;
        // The row count is read once here, so the rows keep this count until Init runs again.
        friendListUIWrapContent.Init(Global.GetInstance.Fairyland.FriendList.Count, 0);

    }

    private void OnInitializeFriendItem(GameObject go, int dataIndex)
    {
        // dataIndex indexes the list directly, so it must stay below the count passed to the wrap
        // content in Init.
        FriendItem friendItem = Global.GetInstance.Fairyland.FriendList[dataIndex];

        go.transform.Find("nickName").GetComponent<Text>().text = friendItem.name;
        {
            // The icon name comes from the school looked up by faceId, narrowed to a byte. The
            // sprite is assigned inside the load callback.
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool((byte)friendItem.faceId).ToString(), obj =>
            {
                go.transform.Find("School").GetComponent<Image>().sprite = (Sprite)obj;
            });
        }
        go.transform.Find("level").GetComponent<Text>().text = friendItem.level.ToString();
        {
            var isOnline = go.transform.Find("isOnline").GetComponent<Text>();

            //托管或这离线
            if (friendItem.isOnline == 0)
            {
                isOnline.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Online" : "在线";
                isOnline.color = Color.green;
            }
            else if (friendItem.isOnline < 60)
            {
                isOnline.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Hosted " + friendItem.isOnline + " minutes" : "托管" + friendItem.isOnline + "分钟";
                isOnline.color = Color.yellow;
            }
            else
            {
                isOnline.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Offline " : "离线") + FriendJyLayer.GetTimeDes(friendItem.isOnline);
                isOnline.color = Color.gray;
            }
        }

        var rebackImage = go.transform.Find("ImageBg/Image").GetComponent<Image>();
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", friendItem.faceId.ToString(), obj =>
        {
            rebackImage.sprite = (Sprite)obj;
        });

        var button = go.GetComponent<Button>();
        // The same row object can be passed in again for another index. Clearing the listeners
        // first stops a reused row from also firing the callbacks of friends it showed earlier.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate ()
        {
            // The callback runs before Destroy, so it sees this layer still alive.
            onSelect?.Invoke(friendItem);
            Destroy(gameObject);
        });

    }

    public override void AddComponentTts()
    {
        // The callback is looked up by param.Index into the same list. A sound-text event reads
        // the row aloud, a function event selects it, and any other event type is ignored.
        int layer = CreateMainDynamicElement("好友", "Friends", delegate (DGCallbackParams param)
        {
            FriendItem friendItem = Global.GetInstance.Fairyland.FriendList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string schoolName = EstablishData.GetInstance.GetSchoolNameByModelId((byte)friendItem.faceId);
                // A gender value of 0 is spoken as female; any other value is spoken as male.
                bool isFemale = EstablishData.GetInstance.GetGender((byte)friendItem.faceId) == 0;
                string genderCn = isFemale ? "女" : "男";
                string genderEn = isFemale ? "Female" : "Male";
                string stateCn;
                string stateEn;
                // Uses the same thresholds as the visible label, with a shorter English wording.
                if (friendItem.isOnline == 0)
                {
                    stateCn = "在线";
                    stateEn = "Online";
                }
                else if (friendItem.isOnline < 60)
                {
                    stateCn = "托管" + friendItem.isOnline + "分钟";
                    stateEn = "Hosted " + friendItem.isOnline + " mins";
                }
                else
                {
                    string timeDes = FriendJyLayer.GetTimeDes(friendItem.isOnline);
                    stateCn = "离线" + timeDes;
                    stateEn = "Offline " + timeDes;
                }
                // The text is passed in both Chinese and English. A friend at level 12 hosted for
                // 5 minutes reads as "name, school, Level 12, Gender Male, Hosted 5 mins, Click to
                // select".
                PlatformAdaptManage.GetInstance.PlayTextSound(
                    string.Format("{0}，{1}，等级{2}，性别{3}，{4}，点击选择", friendItem.name, schoolName, friendItem.level, genderCn, stateCn),
                    string.Format("{0}, {1}, Level {2}, Gender {3}, {4}, Click to select", friendItem.name, schoolName, friendItem.level, genderEn, stateEn));
                return;
            }
            if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                onSelect?.Invoke(friendItem);
                Destroy(gameObject);
            }
        }, Global.GetInstance.Fairyland.FriendList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, friendListUIWrapContent, default(GesturesElementControl), null, null);
        JumpToLayer(layer, -1, ScreenArea.Screen_PartI, true);
    }

    override public void FingerDown(int nFingerClick, int nID)
    {
        // Any finger-down event plays the back sound and closes the picker, whatever the finger
        // count or ID.
        AudioManager.PlayAudio("Sound/System/back");

        Destroy(gameObject);
    }
}

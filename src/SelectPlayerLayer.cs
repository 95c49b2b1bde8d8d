/*
 * Shows a picker over MyWorldLayer.GetInstance.playerList and returns the chosen player through
 * OnSelect. Init sizes the wrap content, and OnInitializePlayerItem fills each row with the role
 * name. AddComponentTts gives the same list a spoken, gesture-driven form. A tap or a gesture
 * activation invokes the callback before destroying the layer, while the close button and
 * FingerDown only destroy it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

public class SelectPlayerLayer : GameBase
{
    [SerializeField]
    private Button closeButton;
    [SerializeField]
    private UIWarpContent playerListUIWrapContent;
    private System.Action<MyWorldLayer.PlayerItem> onSelect;
    public System.Action<MyWorldLayer.PlayerItem> OnSelect { set => onSelect = value; }
    public override void Init()
    {
        closeButton.onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });

        playerListUIWrapContent.onInitializeItem = OnInitializePlayerItem;
        // The player count is read once here, so later list changes are not reflected in the rows.
        playerListUIWrapContent.Init(MyWorldLayer.GetInstance.playerList.Count, 0);

    }

    private void OnInitializePlayerItem(GameObject go, int dataIndex)
    {
        MyWorldLayer.PlayerItem playerItem = MyWorldLayer.GetInstance.playerList[dataIndex];
        var button = go.GetComponent<Button>();
        // Listeners are cleared because the same row can be re-filled for a different index, and
        // old callbacks would otherwise fire too.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate ()
        {
            onSelect?.Invoke(playerItem);
            Destroy(gameObject);
        });

        go.transform.Find("Name").GetComponent<Text>().text = playerItem.roleName;
    }

    public override void AddComponentTts()
    {
        int layer = CreateMainDynamicElement("周围玩家", "Surrounding players", delegate (DGCallbackParams param)
        {
            MyWorldLayer.PlayerItem playerItem = MyWorldLayer.GetInstance.playerList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Only the role name is spoken, unlike the fuller description in the friend
                // picker.
                PlatformAdaptManage.GetInstance.PlayTextSound(playerItem.roleName, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                return;
            }
            if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                onSelect?.Invoke(playerItem);
                Destroy(gameObject);
            }
        }, MyWorldLayer.GetInstance.playerList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, playerListUIWrapContent, default(GesturesElementControl), null, null);
        JumpToLayer(layer, -1, ScreenArea.Screen_PartI, true);
    }

    override public void FingerDown(int nFingerClick, int nID)
    {
        // Every finger-down event closes the picker without selecting anyone.
        AudioManager.PlayAudio("Sound/System/back");

        Destroy(gameObject);
    }
}

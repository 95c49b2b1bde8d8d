/*
 * Handles two server replies: the first passes the result to the HongBao layer, loading that scene
 * first when it is not open, and the second refreshes bag counts, closes any open ChatHongbao
 * layer and shows a success message.
 */
using UnityEngine;

public class HongBaoDec {
    public static void OnReqHongBaoInfoList(ActionResult actionResult) {
        HongBaoLayer hbLayer = GameEnvironment.GetInstance.GetSceneLayerController<HongBaoLayer>("HongBao");
        if(hbLayer != null) {
            hbLayer.SetHongbaoInfo(actionResult);
        }
        else {
            // The layer only gets the data once loading finishes, through this callback.
            GameEnvironment.GetInstance.LoadScene("HongBao", false, false, delegate (GameObject uiLayer) {
                uiLayer.GetComponent<HongBaoLayer>().SetHongbaoInfo(actionResult);
                    }, false);
        }
    }
    internal static void OnReqChatHongBaoList(ActionResult actionResult) {
        Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "", "ItemID", "FreePropNum", "LimitPropNum");
        ChatHongbao chLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatHongbao>("ChatHongbao");
        if(chLayer != null) {
            GameObject.Destroy(chLayer.gameObject);
        }
        GameBase.Msg("发送红包成功", "Successfully sent red envelope", true);
    }
}

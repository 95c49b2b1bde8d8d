/*
 * Two methods package red-packet requests and send them through FairylandNet, each naming a
 * HongBaoDec handler; they share no state.
 */
using System;

/// <summary>
/// æ¥åé¢åå°ç¼ç 
/// </summary>
public class HongBaoEnc
{

    //è¯·æ±æ¢ä¹ä¿¡æ¯
    public static void GetHongBaoMoney(string hongbaoid, byte action)
    {
        ActionParam param = new ActionParam();
        param["ID"] = hongbaoid;
        param["Type"] = action;  //æ¯å¦ç´æ¥è·åé¢å

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGetRedPacket, HongBaoDec.OnReqHongBaoInfoList, param);
    }

    //èå¤©æ¶ä½¿ç¨çº¢å
    public static void UseChatHongbao(int hongbaoItemid, byte type, string cipher, byte cCount = 0, byte cLength = 0)
    {
        ActionParam param = new ActionParam();
        param["ID"] = hongbaoItemid;
        param["Type"] = type;
        param["Cipher"] = cipher;
        // cCount and cLength are attached only when type is 1; for any other type they are left
        // out, even if the caller passes them.
        if(type == 1)
        {
            param["cCount"] = cCount;
            param["cLength"] = cLength;
        }

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rChatHongbao, HongBaoDec.OnReqChatHongBaoList, param);
    }
}

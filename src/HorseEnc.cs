/*
 * Builds horse requests, one per method, most keyed by the horse's UUID, and sends them through
 * FairylandNet. Seven use Send with a HorseDec handler. ExchangeHorse and SwitchModel go through
 * SendReplyAsync, the first with no handler. The methods keep no state of their own.
 */
using System;

/// <summary>
/// é©¬ç¸å³çç¼ç å½å
/// </summary>
public class HorseEnc
{

    /// <summary>
    /// è¯·æ±é©¬ç¸åè¡¨
    /// </summary>
    public static void GetHorseList()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGetHorseList, HorseDec.OnGethorseList, param);
    }
    /// <summary>
    /// æ ç£é¸¡è¡¥é¢é©¬ç¸
    /// </summary>
    /// <param name="uuid"></param>
    /// <param name="pw"></param>
    public static void UncompensatedReleaseHorse(string uuid,string pw)
    {
        ActionParam param = new ActionParam();
        // The key pair here is HorseUUID and BankPassword, while GetLingShiReleaseHorse sends the
        // same kind of values as UUID and bankCode; each request keeps its own spelling.
        param["HorseUUID"] = uuid;
        param["BankPassword"] = pw;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rUncompensatedReleaseHorse, HorseDec.OnUncompensatedRestHorse, param);
    }
    /// <summary>
    /// çµç³è¡¥é¢é©¬ç¸
    /// </summary>
    /// <param name="uuid"></param>
    /// <param name="pw"></param>
    public static void GetLingShiReleaseHorse(string uuid, string pw)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        param["bankCode"] = pw;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLingShiGetUpHorse, HorseDec.OnGetLingShiReleaseHorse, param);
    }

    public static void AddExp(string uuid,int times)
    {
        ActionParam param = new ActionParam();
        param["HorseUUID"] = uuid;
        // times is an int here, whereas GraspSkill sends its Times as a byte, so only this request
        // can carry counts above 255.
        param["Times"] = times;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAddExp, HorseDec.OnAddExp, param);
    }

    /// <summary>
    /// é©¬ç¸å¾æ¨å¾ç«ä»
    /// </summary>
    /// <param name="uuid"></param>
    public static void AddStar(string uuid)
    {
        ActionParam param = new ActionParam();
        param["HorseUUID"] = uuid;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAddStar, HorseDec.OnAddStar, param);
    }

    /// <summary>
    /// éæ©é©¬ç¸ä¸é©¬
    /// </summary>
    public static void SelectRide(string uuid) {
        ActionParam param = new ActionParam();
        param["HorseUUID"] = uuid;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rIsRide, HorseDec.OnIsRide, param);
    }

    /// <summary>
    /// å¾ç«é©¬ç¸ææ½è½
    /// </summary>
    /// <param name="uuid"></param>
    public static void GraspSkill(string uuid,byte Times)
    {
        ActionParam param = new ActionParam();
        param["HorseUUID"] = uuid;
        param["Times"] = Times;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGraspSkill, HorseDec.OnGraspSkill, param);

    }

    /// <summary>
    /// æ¢é©¯é©¬å¸ 
    /// </summary>
    /// <param name="id"></param>
    /// <param name="exchangeway"></param>
    public static void ExchangeHorse(int id,byte exchangeway)
    {
        ActionParam param = new ActionParam();
        param["HorseId"] = id;
        param["ExtendWay"] = exchangeway;
        // No handler is passed to SendReplyAsync, and its result is not stored, so this method
        // reacts to no reply.
        Global.GetInstance.FairylandNet.SendReplyAsync(EnumSprotoType.rExchangeHorse, null, param);
    }

    //åæ¢åºç¡å½¢è±¡â
    public static void SwitchModel(string strHorseUuid, byte byteNewModelId, byte type)
    {
        ActionParam param = new ActionParam();
        param["HorseUuid"] = strHorseUuid;
        param["NewModelId"] = byteNewModelId;
        // All three arguments go out unchanged; type is a separate byte from the new model id, and
        // the reply goes to HorseDec.OnSwitchModel.
        param["Type"] = type;

        Global.GetInstance.FairylandNet.SendReplyAsync(EnumSprotoType.rHorseSwitch, HorseDec.OnSwitchModel, param);
    }
}

/*
 * Builds child-related requests and sends them through FairylandNet. Most public methods are thin
 * wrappers. Learn, practise, play, info, follow check and group or aptitude changes all funnel
 * into SendOperation, which sends rKidOperation and picks the KidDec handler from the operation
 * type. Feeding goes through SendFeedKid, and the three potential methods share SendBackLife with
 * type codes 1, 2 and 3. ChangeName, ChangeGender, OnRest and the two Molin methods build their
 * own requests. No state is kept between calls.
 */
using System;

/// <summary>
/// å­©å­å³çç¼ç å½å
/// </summary>
public class KidEnc
{

    /// <summary>
    /// å­©å­æ¹æéä¸­ä½¿ç¨çç¼ç 
    /// </summary>
    /// <param name="uuid"></param>
    /// <param name="name"></param>
    public static void ChangeName(string uuid,string name)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        param["newName"] = name;

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rKidChangeName, KidDec.OnGetChangeName, param);
    }

    //æ¹åæ§å«
    public static void ChangeGender(string uuid)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rChangeGender, KidDec.OnGetChangeGender, param);
    }

    /// <summary>
    /// å­©å­æ¹æéä¸­ä½¿ç¨çç¼ç 
    /// </summary>
    /// <param name="uuid"></param>
    public static void OnKidLearn(string uuid)
    {

        SendOperation(KidOperateType.Learn, uuid);
    }

    public static void OnKidPractise(string uuid)
    {
        SendOperation(KidOperateType.Practise, uuid);
    }

    public static void OnKidPlay(string uuid)
    {
        SendOperation(KidOperateType.Play, uuid);
    }

    public static void OnKidFeed(string uuid, byte FoodType)
    {
         // The byte food type is widened to int by SendFeedKid, which uses it both as the item id
         // and to choose the reply handler.
         SendFeedKid(uuid,FoodType);
    }

    /// <summary>
    /// æ¥ç å­©å­çä¿¡æ¯
    /// </summary>
    /// <param name="uuid"></param>
    public static void OnGetKidInfo(string uuid)
    {
        SendOperation(KidOperateType.Check, uuid);
    }

    /// <summary>
    /// æ£æµå­©å­çè·éæåµ
    /// </summary>

    public static void CheckFollowingKid()
    {
        // No child is named here, so string.Empty is sent as the UUID.
        SendOperation(KidOperateType.CheckFollowing, string.Empty);
    }

    //æå¼ååæ¿
    public static void OnOpenBackLifePanel(string uuid)
    {
        // SendBackLife type 1; ResetPotential and SavePotential send 2 and 3 on the same protocol,
        // each with its own handler.
        SendBackLife(uuid, 1, KidDec.OnOpenBackLifePanel);
    }

    //éç½®æ½è½
    public static void ResetPotential(string uuid)
    {
        SendBackLife(uuid, 2, KidDec.OnKidResetPotential);
    }

    //ä¿å­æ½è½
    public static void SavePotential(string uuid)
    {
        SendBackLife(uuid, 3, KidDec.OnKidSavePotential);
    }

    /// <summary>
    /// Shared by the three potential methods: only the type byte and the handler differ, and the
    /// protocol is always rKidBackLife.
    /// </summary>
    private static void SendBackLife(string uuid, byte type, Action<ActionResult> callback)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        param["Type"] = type;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rKidBackLife, callback, param);
    }

    //çæ
    public static void OnRest(string uuid,string pw)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        param["bankCode"] = pw;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rRest, KidDec.OnKidRelese, param);
    }

    #region å­©å­é¨æ´¾éæ©
    #region å­©å­ç»åéæ©é¨æ´¾
    public static void ChoseMenpai(string uuid, byte type)
    {
        // The group choice travels in SendOperation's third argument, which is sent under the
        // FoodType key.
        SendOperation(KidOperateType.ChooseGroup, uuid, type);
    }
    #endregion
    #region å­©å­ç»åæ´æ¹é¨æ´¾
    public static void ChangeMenpai(string uuid, byte type)
    {
        SendOperation(KidOperateType.ChangeGroup, uuid, type);
    }

    public static void ChangeZizhi(string uuid, byte type)
    {
        // Same path as ChangeMenpai: the byte type rides in the FoodType field.
        SendOperation(KidOperateType.ChangeZizhi, uuid, type);
    }
    #endregion
    #endregion


    /// <summary>
    /// å­©å­çæä½ ȩ́
    /// </summary>
    /// <param name="OperateType"></param>
    /// <param name="uuid"></param>
    #region å­©å­çæä½
    public static void SendOperation(KidOperateType OperateType, string uuid, byte foodType = 0)
    {
        ActionParam param = new ActionParam();

        // FoodType is always sent, defaulting to 0, even for operations unrelated to food; group
        // and aptitude choices reuse it.
        param["OperateType"] = (byte)OperateType;
        param["FoodType"] = foodType;
        param["UUID"] = uuid;

        Action<ActionResult> Callback = null;
        // The handler follows the operation type; any type not listed leaves Callback null, and
        // Send is then called with no handler.
        switch (OperateType)
        {
            case KidOperateType.Learn://ç¹å®¶å­ı¿ı
                Callback = KidDec.OnStudy;
                break;

            case KidOperateType.Practise://ç»å­ę”
                Callback = KidDec.OnPractice;
                break;

            case KidOperateType.Play://ēę”
                Callback = KidDec.OnPlay;
                break;


            case KidOperateType.Check: //æ„ēäæ”ęÆ
                Callback = KidDec.OnOpenKidInfo;
                break;

            case KidOperateType.Follow:
                Callback = KidDec.OnKidFollow;
                break;

            // UnFollow shares OnKidFollow with Follow, so that handler gets replies to both.
            case KidOperateType.UnFollow:
                Callback = KidDec.OnKidFollow;  //ååę„å£ē©å®¶åęå½åęæäø
                break;

            case KidOperateType.Skill:
                Callback = KidDec.OnGetSkill;
                break;

            case KidOperateType.CheckFollowing:
                Callback = KidDec.OnCheckFollowing;
                break;

            case KidOperateType.ChooseGroup:
                Callback = KidDec.OnReponseGrowUpSuccess;
                break;

            case KidOperateType.ChangeGroup:
                Callback = KidDec.OnChangeGroupSuccess;
                break;

            case KidOperateType.ShengGong1:
                Callback = KidDec.OnLearnShengGong1;
                break;

            case KidOperateType.ShengGong2:
                Callback = KidDec.OnLearnShengGong2;
                break;

            case KidOperateType.ChangeZizhi:
                Callback = KidDec.OnChangeZizhiSuccess;
                break;
        }

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rKidOperation, Callback, param);
    }


    private static void SendFeedKid(string uuid,int foodType)
    {
        ActionParam param = new ActionParam();

        param["UUID"] = uuid;
        // The food type doubles as the item id, so food type 1 sends ItemId 1; Type is fixed at 0
        // and Num at 1, so each request carries one item.
        param["ItemId"] = (int)foodType;
        
        param["Type"] = (byte)0;
        param["Num"] = 1;

        Action<ActionResult> Callback = null;
        // Only 0, 1 and 2 select a handler; any other value still sends the request, but with a
        // null callback.
        switch (foodType)
        {
            case 0:
                Callback = KidDec.OnFeedLuobogaoCallBack;
                break;
            case 1:
                Callback = KidDec.OnFeedXianNiuNaiCallBack;
                break;
            case 2:
                Callback = KidDec.OnFeedTanghuluCallBack;
                break;
        }

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rKidFeed, Callback, param);
    }
    #endregion

    //ä½¿ç¨è«ææog8g8
    internal static void AddMolinLv(string uuid)
    {
        ActionParam param = new ActionParam();

        // Apart from the reply handler, TYPE 1 here and 2 in ResetMolinLv are the only difference
        // between the two requests; both use the MolinDegreeOption protocol.
        param["TYPE"] = (byte)1;
        param["UUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.MolinDegreeOption, KidDec.OnAddMolinLv, param);
    }

    //éç½®ä¸gogog
    internal static void ResetMolinLv(string uuid)
    {
        ActionParam param = new ActionParam();

        param["TYPE"] = (byte)2;
        param["UUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.MolinDegreeOption, KidDec.OnResetMolinLv, param);
    }
}

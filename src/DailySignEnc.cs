/// <summary>
/// Requests the daily sign-in list (3201) or signs in (3202) with empty parameters, routing each
/// reply to a DailySignDec callback.
/// </summary>
public class DailySignEnc {
    public static void ReqdailySignInfoList() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(3201, DailySignDec.OnGetSignInfoCB, param);
    }

    public static void SignIn() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(3202, DailySignDec.OnSignInBtnCilckCB, param);
    }
}

/// <summary>
/// Command ids of the Wuxia City mini-game reports.
/// </summary>
public static class FairylandPt
{
    /// <summary>
    /// Results reported to the server with no reply expected.
    /// </summary>
    public static class ReplyReqptFlag
    {
        public const int PaodekuaiReward = 2035;
        public const int DantiaoWin = 2038;
    }
}

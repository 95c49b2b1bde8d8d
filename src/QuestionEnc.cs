/// <summary>
/// Sends quiz requests: fetching a question, answering by question id and choice, sending a riddle
/// answer as free text, replying to a couple quiz invitation and answering the couple quiz.
/// Fetching and the two byte-answer calls go through Send with QuestionDec handlers. The riddle
/// answer and the invitation reply use SendReplyAsync with no handler, and the invitation reply
/// carries the player's own UserID as RoleId beside the target id and agree flag.
/// </summary>
public class QuestionEnc
{
    //答题
    public static void GetQuestion()
    {
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_GETQUESTION,
            QuestionDec.OnGetQuestion,
            new ActionParam());
    }

    //选择答案
    public static void ChooseAnswer(byte id, byte answer)
    {
        ActionParam param = new ActionParam();
        param["id"] = id;
        param["answer"] = answer;
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_SENDQUESTION,
            QuestionDec.OnChooseAnswer,
            param);
    }

    //选择答案
    public static void SendRiddleAnswer(string answer)
    {
        ActionParam param = new ActionParam();
        param["answer"] = answer;
        Global.GetInstance.FairylandNet.SendReplyAsync(
            (int)MainCmd.CS_CMD_SENDRIDDLE,
            null,
            param);
    }

    //回应答题
    public static void SendResponseQuestion(uint uTargetRoleId, bool bAgree)
    {
        ActionParam param = new ActionParam();
        param["RoleId"] = Global.GetInstance.UserID;
        param["TargetRoleId"] = uTargetRoleId;
        param["Agree"] = bAgree;
        Global.GetInstance.FairylandNet.SendReplyAsync(
                        (int)MainCmd.CS_CMD_COUPLEQUESTION,
                        null,
                        param);
    }

    //选择答案
    public static void ChooseCoupleAnswer(byte answer)
    {
        ActionParam param = new ActionParam();
        param["Answer"] = answer;
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_CMD_COUPLEANSWER,
            QuestionDec.OnChooseCoupleAnswer,
            param);
    }
}

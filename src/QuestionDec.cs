/*
 * Static handlers for server replies to question-and-answer features, each routed to the matching
 * UI. Guardian question and answer replies go to an open QuestionLayer and are dropped if it is
 * absent. A riddle reply opens an input dialog whose confirm sends the typed answer back. An
 * invitation to the pairing test opens an accept-or-reject prompt. Couple questions reuse an open
 * CoupleQuestionLayer or load its scene first.
 */
using UnityEngine;
using UnityEngine.Events;

//守护器灵应答
public class QuestionDec
{
    /// <summary>
    /// 返回灵界守护问题内容
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetQuestion(ActionResult actionResult)
    {

        // The layer is looked up by scene name. A null result means it is not open, so the reply
        // is ignored and no scene is loaded.
        QuestionLayer Layer = GameEnvironment.GetInstance.GetSceneLayerController<QuestionLayer>("Question");
        if (Layer != null)
        {
            Layer.OnGetQuestion(actionResult);
        }
    }

    /// <summary>
    /// 返回灵界守护问题回答结果
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnChooseAnswer(ActionResult actionResult)
    {

        QuestionLayer Layer = GameEnvironment.GetInstance.GetSceneLayerController<QuestionLayer>("Question");
        if (Layer != null)
        {
            Layer.OnChooseAnswer(actionResult);
        }
    }

    /// <summary>
    /// 返回答题活动回答谜团
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetRiddle(ActionResult actionResult)
    {
        GameBase.CreateInputSure((layer) =>
        {
            // The reply carries only a riddle ID, read as a byte; the shown text is resolved
            // locally through QuestionData.
            layer.Tip = QuestionData.GetInstance.GetRiddle((byte)actionResult["ID"]);
            // ADD TTS
            layer.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Answer" : "谜底";

            // Input is capped at 15 characters of standard text, and the typed text is what OnSure
            // sends as the answer.
            layer.Input.characterLimit = 15;
            layer.Input.inputType = UnityEngine.UI.InputField.InputType.Standard;
            layer.Input.contentType = UnityEngine.UI.InputField.ContentType.Standard;
            layer.OnSure = () =>
            {
                QuestionEnc.SendRiddleAnswer(layer.Input.text);
            };
            }, false, false);

    }
    /// <summary>
    /// 收到默契采访
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnWantQuestionMe(ActionResult actionResult)
    {
        if(actionResult == null)
        {
            Debug.Log("获取默契考验失败");
            return;
        }
        // The inviter's ID is captured by both option callbacks, so either response names the role
        // being answered.
        uint roleId = (uint)actionResult["RoleId"];
        string roleName = (string)actionResult["RoleName"];
        GameBase.CreateMakeSelect((MakeSelectLayer layer)=>{
            layer.SetType(1);
            layer.SetContent(roleName+"请您进行默契考验，是否接受？", roleName + " invites you for a tacit understanding test, do you accept?");
            layer.AddOption("接受",()=>{QuestionEnc.SendResponseQuestion(roleId, true);}, 0, "Accept");
            layer.AddOption("拒绝",()=>{QuestionEnc.SendResponseQuestion(roleId, false);}, 0, "Reject");
        });
    }
    public static void OnGetCoupleQuestion(ActionResult actionResult)
    {
        CoupleQuestionLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<CoupleQuestionLayer>("CoupleQuestion");
        if (layer != null)
        {
            layer.GetQuestion(actionResult);
        }
        else
        {
            // When the layer is not open, the scene is loaded and the question is delivered from
            // the load callback once its CoupleQuestionLayer component exists.
            GameEnvironment.GetInstance.LoadScene("CoupleQuestion", cb: (go) =>
            {
                go.GetComponent<CoupleQuestionLayer>().GetQuestion(actionResult);
            });
        }
    }

    public static void OnChooseCoupleAnswer(ActionResult actionResult)
    {
        // Answer results only reach an open layer; unlike questions, no scene is loaded for them.
        CoupleQuestionLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<CoupleQuestionLayer>("CoupleQuestion");
        if (layer != null)
        {
            layer.OnChooseAnswer(actionResult);
        }
    }
}

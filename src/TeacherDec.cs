/*
 * Handlers for master-pupil responses. The two request handlers open a confirm dialog whose two
 * callbacks send the answer back through TeacherEnc along with the captured pupil id. OnResponse
 * and OnResponseBreak show a bilingual outcome notice. Those two, plus OnGetInfo, store the parsed
 * relationship title strings in GlobalHome.
 */
using UnityEngine;
using UnityEngine.Events;

public class TeacherDec
{
    public static void OnWantTeacher(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取拜师信息失败");
            return;
        }

        uint roleId = (uint)actionResult["PupilId"];
        string roleName = (string)actionResult["PupilName"];

        // The lambdas capture roleId, so the answer is sent only when the player presses a button,
        // after this handler has already returned.
        GameBase.CreateMakeSure
            (
            roleName + "希望" +  "拜您为师，是否接受？",
            () =>
            {
                TeacherEnc.SendResponse(roleId, true);
            },
            () =>
            {
                TeacherEnc.SendResponse(roleId, false);
            },
            roleName + " hopes to learn from you, do you accept?"
            );
    }

    internal static void OnWantTeacherBreak(ActionResult actionResult)
    {
        uint roleId = (uint)actionResult["PupilId"];
        string roleName = (string)actionResult["PupilName"];
        bool reward = (bool)actionResult["Reward"];
        bool luxury = (bool)actionResult["Luxury"];
        // ch is the Chinese phrase. When Reward is set it describes graduating with or without the
        // luxury package; otherwise it describes ending the relationship.
        string ch = reward ? "出师，" + (luxury ? "有豪华出师礼包" : "无豪华出师礼包") : "与您解除师徒关系";
        // en holds the English phrase only when UseEnglish is set; otherwise it equals ch. Both
        // dialog strings below embed en.
        string en = PlatformAdaptManage.GetInstance.UseEnglish ? (reward ? "graduate " + (luxury ? "with" : "without") + " luxurious gift package" : "terminate the master disciple relationship with you") : ch;

        GameBase.CreateMakeSure(
            roleName + "希望" + en + "，是否接受？",
            () =>
            {
                TeacherEnc.SendResponseBreak(roleId, true);
            },
            () =>
            {
                TeacherEnc.SendResponseBreak(roleId, false);
            },
            roleName + " hopes to " + en + ", do you accept?"
            );
    }

    public static void OnResponse(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        uint teacherId = (uint)actionResult["TeacherId"];
        string teacherName = (string)actionResult["TeacherName"];
        uint pupilId = (uint)actionResult["PupilId"];
        string pupilName = (string)actionResult["PupilName"];
        bool agree = (bool)actionResult["Agree"];
        // Only accepted responses are expected here; the assert fires only in development builds,
        // and the success message shows only when the request was accepted.
        Debug.Assert(agree);
        if (agree)
            GameBase.Msg(teacherName + "已收" + pupilName + "为徒", teacherName + " received " + pupilName + " as an apprentice");
        // The title is replaced after every response, whether or not it was accepted.
        Global.GetInstance.Fairyland._strTeacherPupilTitle = GlobalMethod.ParseServerString((string)actionResult["TeacherPupilTitle"]);
        Debug.Assert(Global.GetInstance.Fairyland._strTeacherPupilTitle != null);
    }

    public static void OnResponseBreak(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        string teacherName = (string)actionResult["TeacherName"];
        string pupilName = (string)actionResult["PupilName"];
        bool reward = (bool)actionResult["Reward"];

        // Reward distinguishes graduation from a plain break of the relationship.
        if (reward)
            GameBase.Msg(pupilName + "已出师", pupilName + " has graduated");
        else
            GameBase.Msg(teacherName + " 和 " + pupilName + "已解除师徒关系", teacherName + " and " + pupilName + " terminated master disciple relationship");

        Global.GetInstance.Fairyland._strTeacherPupilTitle = GlobalMethod.ParseServerString((string)actionResult["TeacherPupilTitle"]);
    }

    internal static void OnGetInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // Both titles are re-parsed from the server strings and replace the stored ones.
        Global.GetInstance.Fairyland._strTeacherPupilTitle = GlobalMethod.ParseServerString((string)actionResult["TeacherPupilTitle"]);
        Global.GetInstance.Fairyland._strJieyiTitle = GlobalMethod.ParseServerString((string)actionResult["JieyiTitle"]);
    }
}

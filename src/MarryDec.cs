/*
 * Handles marriage replies. Proposal and divorce requests become yes/no prompts whose answer is
 * sent back with the asker's role id, and spouse details and a share-home value are stored on
 * Global.GetInstance.Fairyland. An effect asset is spawned when the reply's map matches the
 * current one.
 */
using System;
using UnityEngine;

public class MarryDec
{
    public static void OnWantMarryMe(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取结婚信息失败");
            return;
        }
        
        uint uRoleId = (uint)actionResult["RoleId"];
        string strRoleName = (string)actionResult["RoleName"];

        // The prompt gets a Chinese and an English text; accept sends true and decline sends false
        // for the same role id.
        GameBase.CreateMakeSure(strRoleName + "向您求婚，是否接受？",
            () =>
            {
                MarryEnc.SendResponseMarry(uRoleId, true);
            },
            () =>
            {
                MarryEnc.SendResponseMarry(uRoleId, false);
            },
            strRoleName + " proposes to you, do you accept?", false);
    }

    public static void OnResponseMarry(ActionResult actionResult)
    {
    }

    public static void OnWantDivorceMe(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.LogError("获取离婚信息失败");
            return;
        }

        uint uRoleId = (uint)actionResult["RoleId"];
        string strRoleName = (string)actionResult["RoleName"];

        GameBase.CreateMakeSure(strRoleName + "请求离婚，是否同意？",
            () =>
            {
                MarryEnc.SendResponseDivorce(uRoleId, true);
            },
            () =>
            {
                MarryEnc.SendResponseDivorce(uRoleId, false);
            },
            strRoleName + " requests divorce, do you agree?", false);
    }

    public static void OnVoiceLihua(ActionResult actionResult)
    {

    }

    internal static void OnGetMarryInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // Spouse name, id and title style are overwritten together from one reply.
        Global.GetInstance.Fairyland._strSpouseName = (string)actionResult["SpouseName"];
        Global.GetInstance.Fairyland._uSpouseRoleId = (uint)actionResult["SpouseRoleId"];
        Global.GetInstance.Fairyland._byteMarryTitleStyle = (byte)actionResult["MarryTitleStyle"];
    }

    /// <summary>
    /// Spawns the effect asset named by Type's number from Effects, only when MapId equals the
    /// current map; replies for other maps are ignored.
    /// </summary>
    internal static void OnLiHuaTest(ActionResult actionResult)
    {

        int iMapID = (int)actionResult["MapId"];
        int iType = (int)actionResult["Type"];//特效类型
        int posx = (int)actionResult["X"];
        int posy = (int)actionResult["Y"];
        if (iMapID == Global.GetInstance.Fairyland.CurMapId)
        {
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Effects",iType.ToString(), obj => {
                Transform tf = GameObject.Instantiate(obj as GameObject).transform;
                // X and Y are scaled then truncated, e.g. 1234567 gives 123, and the effect is
                // placed 5 units above the role's current height.
                Vector3 vecTemp = new Vector3((float)(int)(posx * 0.0001f), RoleController.GetInstance.transform.position.y + 5, (float)(int)(posy * 0.0001f));
                tf.position = vecTemp;
            });
        }
            
    }

    public static void OnGetShareHome(ActionResult actionResult)
    {
        Global.GetInstance.Fairyland.ShareHome = (int)actionResult["ShareHome"];
    }
}

/// <summary>
/// Sends role requests on the Fairyland connection: creating a role, reading role attributes,
/// renaming, changing the lock state, fetching buffs, fetching offline private messages and viewing
/// another player's attributes. Each fills an ActionParam and names the handler for the reply; role
/// creation passes none.
/// </summary>
public class CreateRoleEnc {
    /// <summary>
    /// 创建角色
    /// </summary>
    public static void CreateRole(byte school, byte gender, string roleName) {
        // Creation also sends the account id, cast to int, and the stored password from Global
        // alongside the chosen school (as groupType), gender and name.
        ActionParam param = new ActionParam();
        param["groupType"] = school;
        param["gender"] = gender;
        param["AccountId"] = (int)Global.GetInstance.UserID;
        param["password"] = Global.GetInstance.Password;
        param["RoleName"] = roleName;

        Global.GetInstance.FairylandNet.Send(1003, null, param);
    }

    /// <summary>
    /// 查看角色属性
    /// </summary>
    public static void RequestRoleInfo() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(1011, CreateRoleDec.OnRequestRoleInfo, param);
    }

    public static void RoleRename(string roleName) {
        ActionParam param = new ActionParam();
        param["RoleName"] = roleName;

        Global.GetInstance.FairylandNet.Send(1016, CreateRoleDec.RoleRename, param);
    }

    public static void ChangeLockState(byte state) {
        ActionParam param = new ActionParam();
        param["LockState"] = state;
        Global.GetInstance.FairylandNet.Send(1008, CreateRoleDec.OnLockLogin, param);
    }

    public static void GetPlayerBuff() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(1564, CreateRoleDec.OnGetPlayerBuff, param);
    }

    public static void GetChatInfoOffLine() {
        ActionParam param = new ActionParam();
        // The reply goes to a ChatDec handler rather than CreateRoleDec.
        Global.GetInstance.FairylandNet.Send(2713, ChatDec.OnGetJyPersonalMessageOffLine, param);
    }

    /// <summary>
    /// 查看对方信息
    /// </summary>
    public static void ViewPlayerAttr(int roleId) {
        ActionParam param = new ActionParam();
        param["RoleId"] = (int)roleId;
        Global.GetInstance.FairylandNet.Send(1566, CreateRoleDec.OnViewPlayerAttr, param);
    }
}

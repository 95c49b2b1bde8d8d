/*
 * Works in both directions. SendParameter writes a uint RoleId, a bool Agree and a Partner byte.
 * DecodePackage reads an incoming duel challenge and opens a choice dialog with three options.
 * Accepting or refusing sends this same action back with Agree set to true or false, reusing the
 * challenger's RoleId and Partner value. actionResult stays empty, because the decoded values live
 * only in the dialog closures.
 */
using System.Net.Sockets;

//挑战玩家请求
public class Action3053 : GameAction
{
    private ActionResult actionResult;

    public Action3053() : base((int)Actions.挑战玩家请求)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<uint>("RoleId"));
            bw.Write(actionParam.Get<bool>("Agree"));
            bw.Write(actionParam.Get<byte>("Partner"));
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        //挑战玩家id
        uint roleId = reader.getUInt();
        //挑战玩家名称
        string roleName = reader.readString();
        //是否带伙伴
        byte partner = reader.getByte();

        // roleId, roleName and partner are captured by the option delegates, so the reply uses
        // this packet's values even if the dialog is answered later.
        GameBase.CreateMakeSelect(ms =>
        {
            ms.SetType(1);
            // Example: partner 0 inserts "不" in the first text and "without any" in the second.
            // Any other value inserts null, which string concatenation treats as empty, and
            // "with".
            ms.SetContent(
                roleName + "想与你切磋，" + (partner == 0 ? "不" : null) + "携带伙伴，是否接受？",
                roleName + " wants to duel with you " + (partner == 0 ? "without any" : "with") + " partners. Would you accept?");
            ms.AddOption("接受", delegate
            {
                var param = new ActionParam();
                param["RoleId"] = roleId;
                param["Agree"] = true;
                param["Partner"] = partner;
                Global.GetInstance.FairylandNet.SendReplyAsync((int)Actions.挑战玩家请求, null, param);
            }, 0, "Accept");
            ms.AddOption("拒绝", delegate
            {
                var param = new ActionParam();
                param["RoleId"] = roleId;
                param["Agree"] = false;
                param["Partner"] = partner;
                Global.GetInstance.FairylandNet.SendReplyAsync((int)Actions.挑战玩家请求, null, param);
            }, 0, "Refuse");
            // Ignore has a null handler, so choosing it sends no reply at all.
            ms.AddOption("暂不处理", null, 0, "Ignore");
        });
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

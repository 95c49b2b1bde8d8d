/*
 * Decodes position updates with MapId, Type, X and Y as four ints, and adds MarryDec.OnLiHuaTest
 * to Callback. SendParameter only fires Debug.Assert.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

//百花谷玩家位置同步
public class Action3046 : GameAction
{
    private ActionResult actionResult;

    public Action3046()
        : base((int)Actions.百花谷玩家位置同步)
    {
        this.Callback += MarryDec.OnLiHuaTest;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        Debug.Assert(false, "不能发给服务器");
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        // All four values are ints read in this fixed order, so the packet is 16 bytes of payload.
        actionResult["MapId"] = reader.getInt();
        actionResult["Type"] = reader.getInt();
        actionResult["X"] = reader.getInt();
        actionResult["Y"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

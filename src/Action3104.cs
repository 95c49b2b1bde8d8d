/*
 * Handles a Boss notice. The reply has no fields. The Callback set in the constructor finds the
 * Message child of GameEnvironment and calls PlayAudio on its BroadController.
 */
using System;
using System.Net.Sockets;
using UnityEngine;


//Boss通知
public class Action3104 : GameAction
{
    private ActionResult actionResult;

    public Action3104() : base((int)Actions.Boss通知)
    {
        this.Callback = new Action<ActionResult>(
            (ActionResult a) =>
            {
                // The Message child and its BroadController are looked up again each time a notice
                // arrives, not cached.
                BroadController controller = GameEnvironment.GetInstance
                    .transform.Find("Message").GetComponent<BroadController>();
                controller.PlayAudio();
            });
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {

    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

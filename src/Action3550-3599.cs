/*
 * Three requests in the same feature area. 3551 sends a user id and an action byte, reads both
 * back and registers FriendJyDec.OnAttentionFriend as its callback. 3552 sends a note byte, stores
 * the returned note string in Global.GetInstance.Fairyland.DuyinNotes and calls Play on a
 * YueHuaLin component if one is found. 3553 sends no body and turns the returned log lines into
 * readable text for the WishRecord scene.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public class Action3551 : GameAction
{
    private ActionResult actionResult;

    public Action3551() : base(3551) {this.Callback = new Action<ActionResult>(FriendJyDec.OnAttentionFriend);}
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<uint>("UserId"));
            bw.Write(actionParam.Get<byte>("action"));
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();

        // The reply carries the action byte before the UserId, the reverse of the order in which
        // the request writes them.
        byte action = reader.getByte();
        actionResult["action"] = action;
        actionResult["UserId"] = reader.getUInt();
    }

    public override ActionResult GetResponseData()
    {
        return this.actionResult;
    }
}

public class Action3552 : GameAction
{
    private ActionResult actionResult;

    public Action3552() : base(3552) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<byte>("note"));
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();

        Global.GetInstance.Fairyland.DuyinNotes = reader.readString();

        // The tag lookup can find nothing and the object may lack YueHuaLin, so both are checked
        // before Play is called.
        UnityEngine.GameObject obj = UnityEngine.GameObject.FindWithTag("3DRoot");
        if(obj != null)
        {
            YueHuaLin yhl = obj.GetComponent<YueHuaLin>();
            if (yhl != null)
			{
                yhl.Play();
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return this.actionResult;
    }
}

public class Action3553 : GameAction
{
    private ActionResult actionResult;

    public Action3553() : base(3553) { }
    /// <summary>
    /// Nothing is written, not even through WriteBinary.
    /// </summary>
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        byte count = reader.getByte();
        string[] logs = new string[count];
        // The language is read once, so every line in this batch uses the same language.
        bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;

        for(int i=0; i<count; i++)
        {
            string str = reader.readString();
            string[] strs = str.Split('|');
            // Only lines with exactly three parts are rewritten; any other line goes into logs
            // unchanged.
            if(strs.Length==3)
            {
                string mstr = "";
                byte type;
                // A middle part that does not parse as a byte, such as 300, leaves type at 0 and
                // gives the blank-note text; a valid code outside the listed cases, such as 6,
                // leaves mstr empty.
                byte.TryParse(strs[1], out type);
                switch(type)
                {
                    case 0:
                        mstr = isEnglish ? "added note blank (0)" : "添加了音符空(0)";
                        break;
                    case 1:
                        mstr = isEnglish ? "added note Gong (1)" : "添加了音符宫(1)";
                        break;
                    case 2:
                        mstr = isEnglish ? "added note Shang (2)" : "添加了音符商(2)";
                        break;
                    case 3:
                        mstr = isEnglish ? "added note Jue (3)" : "添加了音符角(3)";
                        break;
                    case 4:
                        mstr = isEnglish ? "added note Zhi (4)" : "添加了音符徵(4)";
                        break;
                    case 5:
                        mstr = isEnglish ? "added note Yu (5)" : "添加了音符羽(5)";
                        break;
                    case 99:
                        mstr = isEnglish ? "removed a note" : "删除了一个音符";
                        break;
                    case 100:
                        mstr = isEnglish ? "cleared all notes" : "清空了音符";
                        break;
                }
                if(isEnglish)
                {
                    // For A|3|B in English this gives "A added note Jue (3), B"; the Chinese form
                    // joins A and the text with no space and uses a full-width comma.
                    str = strs[0] + " " + mstr + ", " + strs[2];
                }
                else
                {
                    str = strs[0] + mstr + "，" + strs[2];
                }
            }
            logs[i] = str;
        }

        GameEnvironment.GetInstance.LoadScene("WishRecord", false, false, (UnityEngine.GameObject uiLayer) =>
        {
            // The formatted lines reach the layer only inside the scene-load callback.
            uiLayer.GetComponent<WishRecordLayer>().SetDuyinRecordList(logs);
        });
    }

    public override ActionResult GetResponseData()
    {
        return this.actionResult;
    }
}

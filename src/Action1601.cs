/*
 * Requests action 1601 with an empty body and decodes a friend limit and a counted list of
 * friends. Each friend has an id, name, face id, online value, add time, level, friendship and
 * attention.
 */
using System.IO;
using UnityEngine;

public class Action1601 : GameAction {
    private ActionResult actionResult;

    public Action1601() : base(1601) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["FriendLimit"] = reader.getInt();
        int ArrayCount = reader.getInt();
        ActionResult[] friendListArray = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult friendList = new ActionResult();
            // Eight reads for each friend fall between recordBegin and recordEnd, in the sender's
            // field order.
            reader.recordBegin();
            friendList["UserID"] = reader.getInt();
            friendList["Name"] = reader.readString();
            friendList["FaceID"] = reader.getInt();
            // IsOnline is kept as a uint, not turned into a bool.
            friendList["IsOnline"] = reader.getUInt();
            friendList["AddDateTime"] = reader.getDateTime();
            friendList["Level"] = reader.getInt();
            friendList["Friendship"] = reader.getInt();
            // Attention is logged to the Unity console for every friend and then stored as the raw
            // byte.
            byte attentionTemp = reader.getByte();
            Debug.Log(attentionTemp);
            friendList["Attention"] = attentionTemp;
            reader.recordEnd();
            friendListArray[i] = friendList;
        }
        this.actionResult["FriendList"] = friendListArray;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}

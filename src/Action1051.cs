
//请求大区服务器链表
public class Action1051 : GameAction
{
	private ActionResult actionResult;

	public Action1051() : base(1051)
	{
		Callback = UserloginDec.OnServerList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// The server count is a 32-bit int, unlike the byte counts used elsewhere; each entry is a
		// record of an address string, an unsigned 16-bit port, a name and a state byte.
		int ServerList_count = reader.getInt();
		ActionResult[] ServerList_list = new ActionResult[ServerList_count];
		for(int i = 0; i < ServerList_count; i++)
		{
			ActionResult subResult = new ActionResult();
			reader.recordBegin();

			subResult["ServerIp"] = reader.readString();

			subResult["Port"] = reader.getUShort();

			subResult["ServerName"] = reader.readString();

			subResult["State"] = reader.getByte();

			reader.recordEnd();
			ServerList_list[i] = subResult;
		}
		// Stored even when the list is empty, so the handler can iterate it without a null check.
		actionResult["ServerList"] = ServerList_list;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/*
 * Sends an empty binary body and decodes a byte-counted list of titles, each an id byte with a
 * 64-bit deadline, followed by the current title id.
 */
using System.IO;

//获取称号信息
public class Action1031 : GameAction
{
	private ActionResult actionResult;

	public Action1031() : base(1031)
	{
		Callback = TitleDec.OnGetTitleInfo;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
            
        });
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// The byte count limits the list to 255 entries. CurrentTitleId comes after the list and
		// is read as 16 bits, wider than the per-entry ids.
		int TitleList_count = reader.getByte();
		ActionResult[] TitleList_list = new ActionResult[TitleList_count];
		for(int i = 0; i < TitleList_count; i++)
		{
			ActionResult subResult = new ActionResult();
			reader.recordBegin();

			subResult["TitleId"] = reader.getByte();

			subResult["DeadlineTime"] = reader.getLong();

			reader.recordEnd();
			TitleList_list[i] = subResult;
		}
		actionResult["TitleList"] = TitleList_list;

		actionResult["CurrentTitleId"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

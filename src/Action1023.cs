/*
 * Sends the chosen type as one named byte. Decodes the remaining XianStone, a 16-bit duration, the
 * type echoed back and a 64-bit time value for the purchase handler.
 */
using System;

//购买会员
public class Action1023 : GameAction
{
	private ActionResult actionResult;

	public Action1023() : base(1023)
	{
		Callback = HuiYuanDec.OnHuiYuan;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("VipType", actionParam.Get<byte>("vipType"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["XianStone"] = reader.getInt();
        actionResult["ValidTime"] = reader.getShort();
        actionResult["VipType"] = reader.getByte();
		actionResult["DateTime"] = reader.getLong();//生效时间17年11月2日 所以要用Long型
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

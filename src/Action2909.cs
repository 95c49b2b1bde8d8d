/*
 * Action 2909 writes a horse uuid string and two bytes through a BinaryWriter and decodes a reply
 * whose length depends on the HorseId byte it contains.
 */
using System;
using System.IO;

public class Action2909 : GameAction
{
	private ActionResult actionResult;

	public Action2909()
		: base(2909)
	{
		// Delegate.Combine appends OnSwitchModel to whatever Callback holds after the base
		// constructor, where other actions replace it; if Callback is null, the result is just
		// OnSwitchModel.
		Callback = (Action<ActionResult>)Delegate.Combine(Callback, new Action<ActionResult>(HorseDec.OnSwitchModel));
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("horseUuid"));
			bw.Write(actionParam.Get<byte>("newModelId"));
			bw.Write(actionParam.Get<byte>("type"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HorseUuid"] = reader.readString();
		actionResult["NewModelId"] = reader.getByte();
		byte b = reader.getByte();
		actionResult["HorseId"] = b;
		// When HorseId is 0, the stat fields are absent from both the stream and the result, so
		// consumers must check for the keys; HorseId 0 leaves only HorseUuid, NewModelId and
		// HorseId.
		if (b != 0)
		{
			actionResult["Damage"] = reader.getUShort();
			actionResult["Hp"] = reader.getUShort();
			actionResult["Mp"] = reader.getUShort();
			actionResult["Speed"] = reader.getUShort();
			actionResult["Dodge"] = reader.getUShort();
			actionResult["Crit"] = reader.getUShort();
			actionResult["JinPower"] = reader.getShort();
			actionResult["MuPower"] = reader.getShort();
			actionResult["ShuiPower"] = reader.getShort();
			actionResult["HuoPower"] = reader.getShort();
			actionResult["TuPower"] = reader.getShort();
		}
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/*
 * Builds request 4051 from an action byte and two id strings, then decodes the reply into an
 * ActionResult whose layout depends on the action code the server sends back;
 * WarSpiritDec.Operation is registered as the callback.
 */
using System;
using System.IO;
using UnityEngine;

public class Action4051 : GameAction
{
	private ActionResult actionResult;

	public Action4051() : base(ActionIDDefine.Cst_Action4051)
	{
		this.Callback = WarSpiritDec.Operation;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The three values go out in this fixed order, byte then two strings, and the receiving
		// side must read them in the same order.
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("Action"));
			bw.Write(actionParam.Get<string>("Uuid"));
			bw.Write(actionParam.Get<string>("Uuid2"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		byte action = reader.getByte();
		actionResult["Action"] = action;
		// Only action code 4 carries a bonus byte; for any other code no byte is consumed here, so
		// reading one would shift every later field.
		if (action == 4)
		{
			actionResult["Bonus"] = reader.getByte();
		}
		else
		{
			// The cast keeps the stored value a byte in both branches.
			actionResult["Bonus"] = (byte)0;
		}
		actionResult["id"] = reader.getUShort();
		actionResult["UUId"] = reader.readString();
		actionResult["isEquiped"] = reader.getByte();
		actionResult["Star"] = reader.getByte();
		actionResult["Type"] = reader.getByte();
		actionResult["Lv"] = reader.getUShort();
		actionResult["Exp"] = reader.getUShort();
		actionResult["Cost"] = reader.getUShort();
		actionResult["BaseType"] = reader.getByte();
		actionResult["BaseValue"] = reader.getUShort();

		// The entries are interleaved, one byte type then one ushort value each, so a count of 2
		// reads byte, ushort, byte, ushort; a negative count makes the array allocation throw.
		var lenght = reader.getInt();
		Byte[] bValues = new Byte[lenght];
		UInt16[] iValues = new UInt16[lenght];
		for (int i = 0; i < lenght; i++)
		{
			bValues[i] = reader.getByte();
			iValues[i] = reader.getUShort();
		}
		actionResult["AddType"] = bValues;
		actionResult["AddValue"] = iValues;

		actionResult["Suit"] = reader.readString();
		// A single byte, so RemoveList holds at most 255 strings and the byte loop counter covers
		// that range.
		var count = reader.getByte();
		string[] sValues = new string[count];
		for (byte i = 0; i < count; i++)
		{
			sValues[i] = reader.readString();
		}
		actionResult["RemoveList"] = sValues;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

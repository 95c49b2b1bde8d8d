/*
 * Decodes response 2510, a batch of stat changes whose sections are switched on by a bit mask,
 * into one ActionResult, and registers FubenDec.OnChangeData as its callback. DecodePackage reads
 * a Cert int, then the mask, then up to eight optional lists in a fixed bit order, and finally an
 * ErrInfo string. GetResponseData hands back whatever the last decode stored. Each list is a byte
 * count followed by that many records, each read between recordBegin and recordEnd, so no section
 * can hold more than 255 entries.
 */
using System;

public class Action2510 : GameAction
{
	private ActionResult actionResult = null;

	public Action2510() : base(2510)
	{
		this.Callback = new Action<ActionResult>(FubenDec.OnChangeData);
	}

	/// <summary>
	/// The request for this action carries no parameters, so nothing is written.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		// A new ActionResult is made on every decode, so nothing from an earlier response carries
		// over into this one.
		this.actionResult = new ActionResult();
		this.actionResult["Cert"] = reader.getInt();
		int num = 0;
		// Each bit of this mask says whether a section follows, and sections are read in rising
		// bit order, so these checks must stay in this order to match the stream. For example, a
		// mask of 5 (bits 1 and 4) reads Role and then Prop, and every other section key gets an
		// empty array.
		num = reader.getInt();
		if ((num & 1) != 0)
		{
			byte b = reader.getByte();
			ActionResult[] array = new ActionResult[(int)b];
			for (int i = 0; i < (int)b; i++)
			{
				ActionResult actionResult = new ActionResult();
				reader.recordBegin();
				actionResult["RoleLv"] = reader.getShort();
				actionResult["RoleExp"] = reader.getInt();
				actionResult["VarExp"] = reader.getInt();
				reader.recordEnd();
				array[i] = actionResult;
			}
			this.actionResult["Role"] = array;
		}
		else
		{
			// An absent section still gets a zero-length array, so all eight section keys are set
			// after every decode.
			this.actionResult["Role"] = new ActionResult[0];
		}
		if ((num & 2) != 0)
		{
			byte b2 = reader.getByte();
			ActionResult[] array2 = new ActionResult[(int)b2];
			for (int j = 0; j < (int)b2; j++)
			{
				ActionResult actionResult2 = new ActionResult();
				reader.recordBegin();
				actionResult2["PetUUID"] = reader.readString();
				actionResult2["PetId"] = reader.getShort();
				actionResult2["PetExp"] = reader.getInt();
				actionResult2["PetLevel"] = reader.getUShort();
				actionResult2["VarExp"] = reader.getInt();
				reader.recordEnd();
				array2[j] = actionResult2;
			}
			this.actionResult["Pet"] = array2;
		}
		else
		{
			this.actionResult["Pet"] = new ActionResult[0];
		}
		if ((num & 4) != 0)
		{
			byte b3 = reader.getByte();
			ActionResult[] array3 = new ActionResult[(int)b3];
			for (int k = 0; k < (int)b3; k++)
			{
				ActionResult actionResult3 = new ActionResult();
				reader.recordBegin();
				actionResult3["PropUUID"] = reader.readString();
				actionResult3["PropId"] = reader.getInt();
				actionResult3["FreePropNum"] = reader.getInt();
				actionResult3["LimitPropNum"] = reader.getInt();
				actionResult3["EventId"] = reader.getShort();
				reader.recordEnd();
				array3[k] = actionResult3;
			}
			this.actionResult["Prop"] = array3;
		}
		else
		{
			this.actionResult["Prop"] = new ActionResult[0];
		}
		if ((num & 8) != 0)
		{
			byte b4 = reader.getByte();
			ActionResult[] array4 = new ActionResult[(int)b4];
			for (int l = 0; l < (int)b4; l++)
			{
				ActionResult actionResult4 = new ActionResult();
				reader.recordBegin();
				actionResult4["Id"] = reader.getShort();
				actionResult4["Exp"] = reader.getInt();
				// The key is written as lower-camel varSkillExp, unlike VarExp in the other
				// sections, and readers must use it exactly as written.
				actionResult4["varSkillExp"] = reader.getInt();
				reader.recordEnd();
				array4[l] = actionResult4;
			}
			this.actionResult["Skill"] = array4;
		}
		else
		{
			this.actionResult["Skill"] = new ActionResult[0];
		}
		if ((num & 16) != 0)
		{
			byte b5 = reader.getByte();
			ActionResult[] array5 = new ActionResult[(int)b5];
			for (int m = 0; m < (int)b5; m++)
			{
				ActionResult actionResult5 = new ActionResult();
				reader.recordBegin();
				actionResult5["Type"] = reader.getByte();
				actionResult5["VarNum"] = reader.getInt();
				actionResult5["CurNum"] = reader.getInt();
				reader.recordEnd();
				array5[m] = actionResult5;
			}
			this.actionResult["Coin"] = array5;
		}
		else
		{
			this.actionResult["Coin"] = new ActionResult[0];
		}
		if ((num & 32) != 0)
		{
			byte b6 = reader.getByte();
			ActionResult[] array6 = new ActionResult[(int)b6];
			for (int n = 0; n < (int)b6; n++)
			{
				ActionResult actionResult6 = new ActionResult();
				reader.recordBegin();
				actionResult6["HP"] = reader.getInt();
				actionResult6["HPLimit"] = reader.getInt();
				actionResult6["MP"] = reader.getInt();
				actionResult6["MPLimit"] = reader.getInt();
				reader.recordEnd();
				array6[n] = actionResult6;
			}
			this.actionResult["RoleAttri"] = array6;
		}
		else
		{
			this.actionResult["RoleAttri"] = new ActionResult[0];
		}
		if ((num & 64) != 0)
		{
			byte b7 = reader.getByte();
			ActionResult[] array7 = new ActionResult[(int)b7];
			for (int num2 = 0; num2 < (int)b7; num2++)
			{
				ActionResult actionResult7 = new ActionResult();
				reader.recordBegin();
				actionResult7["EventId"] = reader.getShort();
				actionResult7["CurrentScore"] = reader.getInt();
				// varScore is read as a short between two int reads, so changing its width would
				// shift every field read after it.
				actionResult7["varScore"] = reader.getShort();
				actionResult7["TotalScore"] = reader.getInt();
				reader.recordEnd();
				array7[num2] = actionResult7;
			}
			this.actionResult["GhostExploreAttriList"] = array7;
		}
		else
		{
			this.actionResult["GhostExploreAttriList"] = new ActionResult[0];
		}
		// Bit 128 is the highest bit checked, so any higher bits in the mask cause nothing to be
		// read.
		if ((num & 128) != 0)
		{
			byte b8 = reader.getByte();
			ActionResult[] array8 = new ActionResult[(int)b8];
			for (int num3 = 0; num3 < (int)b8; num3++)
			{
				ActionResult actionResult8 = new ActionResult();
				reader.recordBegin();
				actionResult8["MeritsUpLv"] = reader.getShort();
				actionResult8["MeritsUpExp"] = reader.getInt();
				actionResult8["VarExp"] = reader.getInt();
				actionResult8["VitalityValue"] = reader.getInt();
				actionResult8["SoulAttributeValue"] = reader.getInt();
				reader.recordEnd();
				array8[num3] = actionResult8;
			}
			this.actionResult["RoleMeritsList"] = array8;
		}
		else
		{
			this.actionResult["RoleMeritsList"] = new ActionResult[0];
		}
		// ErrInfo is read after all sections whatever the mask says, so it lands at the right
		// offset only if the mask matches what was actually written.
		this.actionResult["ErrInfo"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}

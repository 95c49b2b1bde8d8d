/*
 * Sends one battle-round request and decodes the server's answer into nested ActionResult records.
 * SendParameter packs six ActionParam values into a binary body. DecodePackage then reads the
 * reply strictly in sequence: round header, pre-round entity and buff lists, the actions with
 * their targets and buff effects, after-round lists, speech lines and consumed props. Every list
 * is a count followed by that many records, each bracketed by recordBegin and recordEnd, so one
 * misread field shifts every later read. The decoded tree stays in actionResult until
 * GetResponseData returns it, and the constructor sets BattleDec.OnBattleRound as the Callback.
 */
using System.IO;
using UnityEngine;

public class Action2101 : GameAction
{
	/// <summary>
	/// Root of the decoded reply. It is rebuilt on each DecodePackage call, so the previous round's
	/// tree is dropped, and it is null until the first decode.
	/// </summary>
	private ActionResult actionResult;

	public Action2101 ()
		: base (2101)
	{
		// Set at construction, so every instance of this action carries BattleDec.OnBattleRound as
		// its Callback without the caller assigning it.
		this.Callback = BattleDec.OnBattleRound;
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		// Fields go out in this fixed order with BinaryWriter encodings: the two strings
		// length-prefixed, the three bytes as single bytes and PetParam as a four-byte
		// little-endian int. Reordering or retyping any Get<T> changes the body the server
		// receives.
		WriteBinary(writer, (System.IO.BinaryWriter bw) =>
				{
					bw.Write(actionParam.Get<string>("BattleUUID"));
					bw.Write(actionParam.Get<byte>("CMD"));
					bw.Write(actionParam.Get<string>("Param"));
					bw.Write(actionParam.Get<byte>("battlePosCamp"));
					bw.Write(actionParam.Get<int>("PetParam"));
					bw.Write(actionParam.Get<byte>("PetBattlePosCamp"));
				});
	}

	protected override void DecodePackage(NetReader reader)
	{
		// A fresh root for this decode. The reads below follow the reply layout exactly, and every
		// list count is read with getByte; a count of 0 stores an empty array, never null.
		actionResult = new ActionResult();
		actionResult["round"] = (byte)reader.getByte();
		actionResult["WinPart"] = (byte)reader.getByte();
		// Entity snapshot before the round: position, HP, HPLimit, MP, MPLimit, EP, RoleId,
		// RoleName, RoleGroupType and ModelId. The same layout and HP check recur in
		// AfterActionBattleEntityList and AfterRoundBattleEntityList.
		int PreRoundBattleEntityListLength = reader.getByte();
		ActionResult[] PreRoundBattleEntityList = new ActionResult[PreRoundBattleEntityListLength];
		for (int i = 0; i < PreRoundBattleEntityListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			// These locals exist only so the HP check and log messages below can use the decoded
			// values; the reads always overwrite their initial values.
			int nHP = 0;
			int nHPLimit = 0;
			string roleName = "";
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["HP"] = nHP = reader.getInt();
			t_actionResult["HPLimit"] = nHPLimit = reader.getInt();

			t_actionResult["MP"] = (int)reader.getInt();
			t_actionResult["MPLimit"] = (int)reader.getInt();
			t_actionResult["EP"] = (int)reader.getInt();
			t_actionResult["RoleId"] = (int)reader.getInt();
			t_actionResult["RoleName"] = roleName = reader.readString();
			t_actionResult["RoleGroupType"] = (byte)reader.getByte();
			t_actionResult["ModelId"] = reader.readString();
			// HP above HPLimit does not stop decoding: the record is still stored and the mismatch
			// is only reported. For HP=120 and HPLimit=100 the assert fails, and LogError prints
			// the role name, the list name, nHP=120 and nHPLimit:100.
			Debug.Assert(nHP <= nHPLimit, roleName + "PreRoundBattleEntityList,   nHP>nHPLimit,   nHP=" + nHP + ",    nHPLimit:" + nHPLimit);
			if (nHP > nHPLimit)
			{
				Debug.LogError(roleName + ",PreRoundBattleEntityList,    nHP>nHPLimit,   nHP=" + nHP + ",    nHPLimit:" + nHPLimit);
			}
			// Each record's recordBegin is closed here before the record is stored; nested lists
			// open and close their own pairs inside the outer one.
			reader.recordEnd();
			PreRoundBattleEntityList[i] = t_actionResult;
		}
		actionResult["PreRoundBattleEntityList"] = PreRoundBattleEntityList;
		// Add/remove buff entries: position, OptType and a short buffId. With a count of 0 the key
		// holds an empty array, and the next byte read is PreRoundBuffList's count.
		int AddDelBuffPreRoundListLength = reader.getByte();
		ActionResult[] AddDelBuffPreRoundList = new ActionResult[AddDelBuffPreRoundListLength];
		for (int i = 0; i < AddDelBuffPreRoundListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["OptType"] = (byte)reader.getByte();
			t_actionResult["buffId"] = (short)reader.getShort();
			reader.recordEnd();
			AddDelBuffPreRoundList[i] = t_actionResult;
		}
		actionResult["AddDelBuffPreRoundList"] = AddDelBuffPreRoundList;



		// Buff-effect record: position, buffId, effectType, buffValue, then HP, MP and EP in that
		// order, followed by its own nested add/remove list. PreActionBuffList, buffList,
		// AfterActionBuffList and AfterRoundBuffList use the same layout.
		int PreRoundBuffListLength = reader.getByte();
		ActionResult[] PreRoundBuffList = new ActionResult[PreRoundBuffListLength];
		for (int i = 0; i < PreRoundBuffListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["buffId"] = (short)reader.getShort();
			t_actionResult["effectType"] = (byte)reader.getByte();
			t_actionResult["buffValue"] = (int)reader.getInt();
			t_actionResult["HP"] = (int)reader.getInt();
			t_actionResult["MP"] = (int)reader.getInt();
			t_actionResult["EP"] = (int)reader.getInt();
			// This nested add/remove list belongs to the current buff record and is read before
			// that record's recordEnd. It is stored under the same key name as the top-level list,
			// but on the child record.
			int AddDelBuffPreRoundListLength2 = reader.getByte();
			ActionResult[] AddDelBuffPreRoundList2 = new ActionResult[AddDelBuffPreRoundListLength2];
			for (int i2 = 0; i2 < AddDelBuffPreRoundListLength2; ++i2)
			{
				ActionResult t_actionResult2 = new ActionResult();
				reader.recordBegin();
				t_actionResult2["battlePosCamp"] = (byte)reader.getByte();
				t_actionResult2["OptType"] = (byte)reader.getByte();
				t_actionResult2["buffId"] = (short)reader.getShort();
				reader.recordEnd();
				AddDelBuffPreRoundList2[i2] = t_actionResult2;
			}
			t_actionResult["AddDelBuffPreRoundList"] = AddDelBuffPreRoundList2;
			reader.recordEnd();
			PreRoundBuffList[i] = t_actionResult;
		}
		actionResult["PreRoundBuffList"] = PreRoundBuffList;

		// Per-action block, all inside one record: actor position, skillId, forbitAction,
		// pre-action buffs, the actor's own VaryHP and stats, targets, after-action buffs,
		// after-action entity snapshots and speech lines.
		int actionListLength = reader.getByte();
		ActionResult[] actionList = new ActionResult[actionListLength];
		for (int i = 0; i < actionListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["skillId"] = (int)reader.getInt();
			t_actionResult["forbitAction"] = (byte)reader.getByte();
			// Buff effects applied before this action, in the shared buff-effect layout.
			int PreActionBuffListLength = reader.getByte();
			ActionResult[] PreActionBuffList = new ActionResult[PreActionBuffListLength];
			for (int i2 = 0; i2 < PreActionBuffListLength; ++i2)
			{
				ActionResult t_actionResult2 = new ActionResult();
				reader.recordBegin();
				t_actionResult2["battlePosCamp"] = (byte)reader.getByte();
				t_actionResult2["buffId"] = (short)reader.getShort();
				t_actionResult2["effectType"] = (byte)reader.getByte();
				t_actionResult2["buffValue"] = (int)reader.getInt();
				t_actionResult2["HP"] = (int)reader.getInt();
				t_actionResult2["MP"] = (int)reader.getInt();
				t_actionResult2["EP"] = (int)reader.getInt();
				int AddDelBuffPreRoundListLength2 = reader.getByte();
				ActionResult[] AddDelBuffPreRoundList2 = new ActionResult[AddDelBuffPreRoundListLength2];
				for (int i3 = 0; i3 < AddDelBuffPreRoundListLength2; ++i3)
				{
					reader.recordBegin();
					ActionResult t_actionResult3 = new ActionResult();
					t_actionResult3["battlePosCamp"] = (byte)reader.getByte();
					t_actionResult3["OptType"] = (byte)reader.getByte();
					t_actionResult3["buffId"] = (short)reader.getShort();
					reader.recordEnd();
					AddDelBuffPreRoundList2[i3] = t_actionResult3;
				}
				t_actionResult2["AddDelBuffPreRoundList"] = AddDelBuffPreRoundList2;
				reader.recordEnd();
				PreActionBuffList[i2] = t_actionResult2;
			}
			t_actionResult["PreActionBuffList"] = PreActionBuffList;
			// Here the stats arrive as HP, EP, MP, unlike the HP, MP, EP order of buff-effect
			// records. Swapping these reads would silently mix the values up.
			t_actionResult["VaryHP"] = (int)reader.getInt();
			t_actionResult["HP"] = (int)reader.getInt();
			t_actionResult["EP"] = (int)reader.getInt();
			t_actionResult["MP"] = (int)reader.getInt();
			// Target record: position, Order, a ushort effect, VaryHP, HP, EP and MP. Three nested
			// lists follow in this order: add/remove buffs, buff effects and speech lines.
			int skillTargetListLength = reader.getByte();
			ActionResult[] skillTargetList = new ActionResult[skillTargetListLength];
			for (int i2 = 0; i2 < skillTargetListLength; ++i2)
			{
				ActionResult t_actionResult2 = new ActionResult();
				reader.recordBegin();
				t_actionResult2["battlePosCamp"] = (byte)reader.getByte();
				t_actionResult2["Order"] = (byte)reader.getByte();
				t_actionResult2["effect"] = (ushort)reader.getUShort();
				t_actionResult2["VaryHP"] = (int)reader.getInt();
				t_actionResult2["HP"] = (int)reader.getInt();
				t_actionResult2["EP"] = (int)reader.getInt();
				t_actionResult2["MP"] = (int)reader.getInt();
				int AddDelBuffListLength2 = reader.getByte();
				ActionResult[] AddDelBuffList2 = new ActionResult[AddDelBuffListLength2];
				for (int i3 = 0; i3 < AddDelBuffListLength2; ++i3)
				{
					ActionResult t_actionResult3 = new ActionResult();
					reader.recordBegin();
					t_actionResult3["battlePosCamp"] = (byte)reader.getByte();
					t_actionResult3["OptType"] = (byte)reader.getByte();
					t_actionResult3["buffId"] = (short)reader.getShort();
					reader.recordEnd();
					AddDelBuffList2[i3] = t_actionResult3;
				}
				t_actionResult2["AddDelBuffList"] = AddDelBuffList2;

				// Buff effects on this target, each with its own nested add/remove list read
				// inside the record.
				int buffListlength = reader.getByte();
				ActionResult[] buffList = new ActionResult[buffListlength];
				for (int i4 = 0; i4 < buffListlength; ++i4)
				{
					ActionResult t_actionResult3 = new ActionResult();
					reader.recordBegin();
					t_actionResult3["battlePosCamp"] = (byte)reader.getByte();
					t_actionResult3["buffId"] = (short)reader.getShort();
					t_actionResult3["effectType"] = (byte)reader.getByte();
					t_actionResult3["buffValue"] = (int)reader.getInt();
					t_actionResult3["HP"] = (int)reader.getInt();
					t_actionResult3["MP"] = (int)reader.getInt();
					t_actionResult3["EP"] = (int)reader.getInt();
					int AddDelBuffPreRoundListLength3 = reader.getByte();
					ActionResult[] AddDelBuffPreRoundList2 = new ActionResult[AddDelBuffPreRoundListLength3];
					for (int i5 = 0; i5 < AddDelBuffPreRoundListLength3; ++i5)
					{
						reader.recordBegin();
						ActionResult t_actionResult4 = new ActionResult();
						t_actionResult4["battlePosCamp"] = (byte)reader.getByte();
						t_actionResult4["OptType"] = (byte)reader.getByte();
						t_actionResult4["buffId"] = (short)reader.getShort();
						reader.recordEnd();
						AddDelBuffPreRoundList2[i5] = t_actionResult4;
					}
					t_actionResult3["AddDelBuffPreRoundList"] = AddDelBuffPreRoundList2;
					reader.recordEnd();
					buffList[i4] = t_actionResult3;
				}
				t_actionResult2["buffList"] = buffList;

				// Speech entries hold a position, ActiveTime and a string. The two byte fields are
				// stored as getByte returns them, without the (byte) cast used elsewhere, so
				// readers of these keys see that type.
				int ActiveTimeSayLength = reader.getByte();
				ActionResult[] ActiveTimeSay = new ActionResult[ActiveTimeSayLength];
				for (int j = 0; j < ActiveTimeSayLength; ++j)
				{
					ActionResult info = new ActionResult();
					reader.recordBegin();
					info["battlePosCamp"] = reader.getByte();
					info["ActiveTime"] = reader.getByte();
					info["say"] = reader.readString();
					reader.recordEnd();
					ActiveTimeSay[j] = info;
				}
				t_actionResult2["ActiveTimeSay"] = ActiveTimeSay;

				reader.recordEnd();
				skillTargetList[i2] = t_actionResult2;
			}
			t_actionResult["skillTargetList"] = skillTargetList;

			// Buff effects after this action, in the same buff-effect layout.
			int AfterActionBuffListLength = reader.getByte();
			ActionResult[] AfterActionBuffList = new ActionResult[AfterActionBuffListLength];
			for (int i2 = 0; i2 < AfterActionBuffListLength; ++i2)
			{
				ActionResult t_actionResult2 = new ActionResult();
				reader.recordBegin();
				t_actionResult2["battlePosCamp"] = (byte)reader.getByte();
				t_actionResult2["buffId"] = (short)reader.getShort();
				t_actionResult2["effectType"] = (byte)reader.getByte();
				t_actionResult2["buffValue"] = (int)reader.getInt();
				t_actionResult2["HP"] = (int)reader.getInt();
				t_actionResult2["MP"] = (int)reader.getInt();
				t_actionResult2["EP"] = (int)reader.getInt();
				int AddDelBuffPreRoundListLength2 = reader.getByte();
				ActionResult[] AddDelBuffPreRoundList2 = new ActionResult[AddDelBuffPreRoundListLength2];
				for (int i3 = 0; i3 < AddDelBuffPreRoundListLength2; ++i3)
				{
					reader.recordBegin();
					ActionResult t_actionResult3 = new ActionResult();
					t_actionResult3["battlePosCamp"] = (byte)reader.getByte();
					t_actionResult3["OptType"] = (byte)reader.getByte();
					t_actionResult3["buffId"] = (short)reader.getShort();
					reader.recordEnd();
					AddDelBuffPreRoundList2[i3] = t_actionResult3;
				}
				t_actionResult2["AddDelBuffPreRoundList"] = AddDelBuffPreRoundList2;
				reader.recordEnd();
				AfterActionBuffList[i2] = t_actionResult2;
			}
			t_actionResult["AfterActionBuffList"] = AfterActionBuffList;


			// Entity snapshots after this action, with the same layout and HP check as the
			// pre-round list.
			int AfterActionBattleEntityListLength = reader.getByte();
			ActionResult[] AfterActionBattleEntityList = new ActionResult[AfterActionBattleEntityListLength];
			for (int i2 = 0; i2 < AfterActionBattleEntityListLength; ++i2)
			{
				ActionResult t_actionResult2 = new ActionResult();
				reader.recordBegin();
				int nHP = 0;
				int nHPLimit = 0;
				string roleName = "";
				t_actionResult2["battlePosCamp"] = (byte)reader.getByte();
				t_actionResult2["HP"] = nHP = reader.getInt();
				t_actionResult2["HPLimit"] = nHPLimit = reader.getInt();
				t_actionResult2["MP"] = (int)reader.getInt();
				t_actionResult2["MPLimit"] = (int)reader.getInt();
				t_actionResult2["EP"] = (int)reader.getInt();
				t_actionResult2["RoleId"] = (int)reader.getInt();
				t_actionResult2["RoleName"] = roleName = reader.readString();
				t_actionResult2["RoleGroupType"] = (byte)reader.getByte();
				t_actionResult2["ModelId"] = reader.readString();
				Debug.Assert(nHP <= nHPLimit, roleName + "AfterActionBattleEntityList,   nHP>nHPLimit,   nHP=" + nHP + ",    nHPLimit:" + nHPLimit);
				if (nHP > nHPLimit)
				{
					Debug.LogError(roleName + ",AfterActionBattleEntityList, nHP>nHPLimit,   nHP=" + nHP + ",    nHPLimit:" + nHPLimit);
				}
				reader.recordEnd();
				AfterActionBattleEntityList[i2] = t_actionResult2;
			}
			t_actionResult["AfterActionBattleEntityList"] = AfterActionBattleEntityList;
			{
			int ActiveTimeSayLength = reader.getByte();
			ActionResult[] ActiveTimeSay = new ActionResult[ActiveTimeSayLength];
			for (int j = 0; j < ActiveTimeSayLength; ++j)
			{
				ActionResult info = new ActionResult();
				reader.recordBegin();
				info["battlePosCamp"] = reader.getByte();
				info["ActiveTime"] = reader.getByte();
				info["say"] = reader.readString();
				reader.recordEnd();
				ActiveTimeSay[j] = info;
			}
			t_actionResult["ActiveTimeSay"] = ActiveTimeSay;
			}
			// Closes the action record opened at the top of this iteration, after all of its
			// nested lists.
			reader.recordEnd();
			actionList[i] = t_actionResult;
		}
		actionResult["actionList"] = actionList;
		// After-round buff effects, in the buff-effect layout with its nested add/remove list.
		int AfterRoundBuffListLenth = reader.getByte();
		ActionResult[] AfterRoundBuffList = new ActionResult[AfterRoundBuffListLenth];
		for (int i = 0; i < AfterRoundBuffListLenth; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["buffId"] = (short)reader.getShort();
			t_actionResult["effectType"] = (byte)reader.getByte();
			t_actionResult["buffValue"] = (int)reader.getInt();
			t_actionResult["HP"] = (int)reader.getInt();
			t_actionResult["MP"] = (int)reader.getInt();
			t_actionResult["EP"] = (int)reader.getInt();
			int AddDelBuffPreRoundListLength2 = reader.getByte();
			ActionResult[] AddDelBuffPreRoundList2 = new ActionResult[AddDelBuffPreRoundListLength2];
			for (int i2 = 0; i2 < AddDelBuffPreRoundListLength2; ++i2)
			{
				reader.recordBegin();
				ActionResult t_actionResult2 = new ActionResult();
				t_actionResult2["battlePosCamp"] = (byte)reader.getByte();
				t_actionResult2["OptType"] = (byte)reader.getByte();
				t_actionResult2["buffId"] = (short)reader.getShort();
				reader.recordEnd();
				AddDelBuffPreRoundList2[i2] = t_actionResult2;
			}
			t_actionResult["AddDelBuffPreRoundList"] = AddDelBuffPreRoundList2;
			reader.recordEnd();
			AfterRoundBuffList[i] = t_actionResult;
		}
		actionResult["AfterRoundBuffList"] = AfterRoundBuffList;
		// Flat add/remove entries applied after the round, with the same three fields as
		// AddDelBuffPreRoundList.
		int AddDelBuffAfterRoundListLength = reader.getByte();
		ActionResult[] AddDelBuffAfterRoundList = new ActionResult[AddDelBuffAfterRoundListLength];
		for (int i = 0; i < AddDelBuffAfterRoundListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["OptType"] = (byte)reader.getByte();
			t_actionResult["buffId"] = (short)reader.getShort();
			reader.recordEnd();
			AddDelBuffAfterRoundList[i] = t_actionResult;
		}
		actionResult["AddDelBuffAfterRoundList"] = AddDelBuffAfterRoundList;

		// Final entity snapshots after the round. They pass the same HP check, and a record is
		// kept even when the check fails.
		int AfterRoundBattleEntityListLength = reader.getByte();
		ActionResult[] AfterRoundBattleEntityList = new ActionResult[AfterRoundBattleEntityListLength];
		for (int i = 0; i < AfterRoundBattleEntityListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			int nHP = 0;
			int nHPLimit = 0;
			string roleName = "";
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["HP"] = nHP = (int)reader.getInt();
			t_actionResult["HPLimit"] = nHPLimit = (int)reader.getInt();
			t_actionResult["MP"] = (int)reader.getInt();
			t_actionResult["MPLimit"] = (int)reader.getInt();
			t_actionResult["EP"] = (int)reader.getInt();
			t_actionResult["RoleId"] = (int)reader.getInt();
			t_actionResult["RoleName"] = roleName = reader.readString();
			t_actionResult["RoleGroupType"] = (byte)reader.getByte();
			t_actionResult["ModelId"] = reader.readString();
			Debug.Assert(nHP <= nHPLimit, roleName + "AfterRoundBattleEntityList,   nHP>nHPLimit,   nHP=" + nHP + ",    nHPLimit:" + nHPLimit);
			if (nHP > nHPLimit)
			{
				Debug.LogError(roleName + "AfterRoundBattleEntityList,   nHP>nHPLimit,   nHP=" + nHP + ",    nHPLimit:" + nHPLimit);
			}
			reader.recordEnd();
			AfterRoundBattleEntityList[i] = t_actionResult;
		}
		actionResult["AfterRoundBattleEntityList"] = AfterRoundBattleEntityList;

		// Skill changes after the round: position, OptSkillType and an int SkillID, unlike the
		// short buffId of buff entries.
		int AfterRoundAddDelSkillListLength = reader.getByte();
		ActionResult[] AfterRoundAddDelSkillList = new ActionResult[AfterRoundAddDelSkillListLength];
		for (int i = 0; i < AfterRoundAddDelSkillListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["OptSkillType"] = (byte)reader.getByte();
			t_actionResult["SkillID"] = (int)reader.getInt();
			reader.recordEnd();
			AfterRoundAddDelSkillList[i] = t_actionResult;
		}
		actionResult["AfterRoundAddDelSkillList"] = AfterRoundAddDelSkillList;

		{
		int ActiveTimeSayLength = reader.getByte();
		ActionResult[] ActiveTimeSay = new ActionResult[ActiveTimeSayLength];
		for (int j = 0; j < ActiveTimeSayLength; ++j)
		{
			ActionResult info = new ActionResult();
			reader.recordBegin();
			info["battlePosCamp"] = reader.getByte();
			info["ActiveTime"] = reader.getByte();
			info["say"] = reader.readString();
			reader.recordEnd();
			ActiveTimeSay[j] = info;

		}
		actionResult["ActiveTimeSay"] = ActiveTimeSay;
		}
		// Consumed props: position, a PropUUID string, and FreePropNum and LimitPropNum ints. This
		// is the last list read from the reply.
		int ConsumePropListLength = reader.getByte();
		ActionResult[] ConsumePropList = new ActionResult[ConsumePropListLength];
		for (int i = 0; i < ConsumePropListLength; ++i)
		{
			ActionResult t_actionResult = new ActionResult();
			reader.recordBegin();
			t_actionResult["battlePosCamp"] = (byte)reader.getByte();
			t_actionResult["PropUUID"] = reader.readString();
			t_actionResult["FreePropNum"] = (int)reader.getInt();
			t_actionResult["LimitPropNum"] = (int)reader.getInt();
			reader.recordEnd();
			ConsumePropList[i] = t_actionResult;
		}
		actionResult["ConsumePropList"] = ConsumePropList;
	}

	/// <summary>
	/// Returns the tree built by the most recent DecodePackage, or null if none has run.
	/// </summary>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

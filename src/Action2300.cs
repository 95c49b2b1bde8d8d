/*
 * Requests the equipment list with an empty binary body and decodes the reply through
 * DecodePackageEquip. That method fills the given ActionResult with two int-counted lists,
 * EquipInfoList and SengokuList. The decoder is internal static and writes into a caller-supplied
 * result, so other actions can reuse the same layout; the constructor sets EquipDec.OnGetEquipList
 * as the Callback.
 */
using System.IO;

public class Action2300 : GameAction
{
	private ActionResult actionResult;

	public Action2300 ()
		: base (2300)
	{
		Callback = EquipDec.OnGetEquipList;
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer,(System.IO.BinaryWriter bw)=>{
			
		});
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
		DecodePackageEquip(actionResult,reader);
	}

	/// <summary>
	/// Reads sequentially from the reader's current position, with both list counts taken from
	/// getInt. A negative count throws OverflowException at the array allocation before any record
	/// is read, and a zero count still stores a zero-length array.
	/// </summary>
	internal static void DecodePackageEquip(ActionResult actionResult,NetReader reader){
		int EquipInfoListLength = reader.getInt ();
		ActionResult[] EquipInfoList = new ActionResult[EquipInfoListLength];
		for (int i = 0; i < EquipInfoListLength; ++i) {
			ActionResult t_actionResult = new ActionResult ();
			reader.recordBegin();
			// Per-equipment record: id, seven short base stats, three refine/inlay bytes, opening
			// time and opening skill, then six enchant value/time pairs (ushort, long) and a final
			// short Skill. The order must match the reply exactly.
			t_actionResult ["EquipID"] = (int)reader.getInt ();
			t_actionResult ["Dexterity"] = (short)reader.getShort ();
			t_actionResult ["HP"] = (short)reader.getShort ();
			t_actionResult ["MP"] = (short)reader.getShort ();
			t_actionResult ["Attack"] = (short)reader.getShort ();
			t_actionResult ["Defense"] = (short)reader.getShort ();
			t_actionResult ["Speed"] = (short)reader.getShort ();
			t_actionResult ["Qipo"] = (short)reader.getShort ();
			t_actionResult ["EquipRefineLv"] = (byte)reader.getByte ();
			t_actionResult ["EquipRefineNum"] = (byte)reader.getByte ();
			t_actionResult ["EquipInlayLv"] = (byte)reader.getByte ();
			t_actionResult ["EquipOpeningTime"] = (long)reader.getLong ();
			t_actionResult ["EquipOpeningSkillID"] = (int)reader.getInt ();
			t_actionResult ["DexterityEnchant"] = (ushort)reader.getUShort ();
			t_actionResult ["DexterityEnchantTime"] = (long)reader.getLong ();
			t_actionResult ["HPEnchant"] = (ushort)reader.getUShort ();
			t_actionResult ["HPEnchantTime"] = (long)reader.getLong ();
			t_actionResult ["MPEnchant"] = (ushort)reader.getUShort ();
			t_actionResult ["MPEnchantTime"] = (long)reader.getLong ();
			t_actionResult ["AttackEnchant"] = (ushort)reader.getUShort ();
			t_actionResult ["AttackEnchantTime"] = (long)reader.getLong ();
			t_actionResult ["DefenseEnchant"] = (ushort)reader.getUShort ();
			t_actionResult ["DefenseEnchantTime"] = (long)reader.getLong ();
			t_actionResult ["SpeedEnchant"] = (ushort)reader.getUShort ();
			t_actionResult ["SpeedEnchantTime"] = (long)reader.getLong ();
			t_actionResult ["Skill"] = (short)reader.getShort ();
			reader.recordEnd();
			EquipInfoList[i] = t_actionResult;
		}
		actionResult["EquipInfoList"] = EquipInfoList;

		// The Sengoku list follows directly after the last equipment record. Each entry holds
		// ItemUUID, ItemId, ItemNum, EquipType and Level.
		int SengokuListLength = reader.getInt ();
		ActionResult[] SengokuList = new ActionResult[SengokuListLength];
		for (int j = 0; j < SengokuListLength; ++j) {
			ActionResult info = new ActionResult ();
			reader.recordBegin();
			info ["ItemUUID"] = reader.readString ();
			info ["ItemId"] = (int)reader.getInt ();
			info ["ItemNum"] = (int)reader.getInt ();
			info ["EquipType"] = (byte)reader.getByte ();
			info ["Level"] = (short)reader.getShort ();
			reader.recordEnd();
			SengokuList [j] = info;
		}
		actionResult["SengokuList"] = SengokuList;
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}

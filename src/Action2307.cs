/*
 * Sends a type byte and a password string through BinaryWriter and decodes a flat reply. The reply
 * holds EquipID, one prop record (PropUUID, FreePropNum, LimitPropNum), six short stat values, and
 * then six long times in the same stat order.
 */
using System.IO;

public class Action2307 : GameAction
{
	private ActionResult actionResult;

	public Action2307 ():base(2307)
	{

	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer,(System.IO.BinaryWriter bw)=>{
			bw.Write(actionParam.Get<byte>("type"));
			bw.Write(actionParam.Get<string>("password"));
		});
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
		actionResult ["EquipID"] = (int)reader.getInt ();
		actionResult ["PropUUID"] = reader.readString ();
		actionResult ["FreePropNum"] = (int)reader.getInt ();
		actionResult ["LimitPropNum"] = (int)reader.getInt ();
		actionResult ["Dexterity"] = (short)reader.getShort ();
		actionResult ["HP"] = (short)reader.getShort ();
		actionResult ["MP"] = (short)reader.getShort ();
		actionResult ["Attack"] = (short)reader.getShort ();
		actionResult ["Defense"] = (short)reader.getShort ();
		actionResult ["Speed"] = (short)reader.getShort ();
		// The time keys are stored exactly as spelled, including HPTIme and SpeedTIme, so code
		// reading them must use the same keys.
		actionResult ["DexterityTime"] = (long)reader.getLong ();
		actionResult ["HPTIme"] = (long)reader.getLong ();
		actionResult ["MPTime"] = (long)reader.getLong ();
		actionResult ["AttackTime"] = (long)reader.getLong ();
		actionResult ["DefenseTime"] = (long)reader.getLong ();
		actionResult ["SpeedTIme"] = (long)reader.getLong ();
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}

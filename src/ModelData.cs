/*
 * Loads per-model attack timings, gender and sound names from a binary table, and looks them up by
 * a model id given as text. Each getter first parses the id with ushort.TryParse and falls back to
 * 0, 0f or null when that fails, so non-numeric ids and ids above 65535 never reach the table. The
 * attack getters pick their field by exact action name.
 */
using System;
using System.IO;

public class ModelDataCell : table_csharp_interface
{
	public ushort id;
	public float atk1Time;
	public float atk2Time;
	public float atk3Time;
	public byte gender;
	public string atk1Sound;
	public string atk2Sound;
	public string atk3Sound;
	public string hitSound;
	public string deadSound;
	public uint Load(BinaryReader br)
	{
		this.id = br.ReadUInt16();
		// Timings are stored as whole hundredths, so a stored 150 becomes 1.5f and the largest
		// possible value is 655.35.
		this.atk1Time = (float)br.ReadUInt16() * 0.01f;
		this.atk2Time = (float)br.ReadUInt16() * 0.01f;
		this.atk3Time = (float)br.ReadUInt16() * 0.01f;
		this.gender = br.ReadByte();
		this.atk1Sound = br.ReadString();
		this.atk2Sound = br.ReadString();
		this.atk3Sound = br.ReadString();
		this.hitSound = br.ReadString();
		this.deadSound = br.ReadString();
		return (uint)this.id;
	}
}
public class ModelData
{
	private static ModelData instance;
	public static ModelData GetInstance
	{
		get
		{
			if (ModelData.instance == null)
			{
				ModelData.instance = new ModelData();
			}
			return ModelData.instance;
		}
	}
	/// <summary>
	/// Only "Attack1", "Attack2" and "Attack3" match, compared ordinally and case-sensitively; any
	/// other action name yields 0f, and so does an id that fails to parse.
	/// </summary>
	public float GetAtkEffectTime(string modelId, string actionName)
	{
		ushort ModelId;
		if (ushort.TryParse(modelId, out ModelId))
		{
			if (actionName.Equals("Attack1"))
			{
				return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).atk1Time;
			}
			if (actionName.Equals("Attack2"))
			{
				return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).atk2Time;
			}
			if (actionName.Equals("Attack3"))
			{
				return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).atk3Time;
			}
		}
		return 0f;
	}
	public byte GetGender(string modelId)
	{
		ushort ModelId;
		if (ushort.TryParse(modelId, out ModelId))
		{
			return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).gender;
		}
		return 0;
	}
	/// <summary>
	/// Takes the action name first and the id second, the reverse of GetAtkEffectTime, and returns
	/// null for an action that does not match.
	/// </summary>
	public string GetAtkSound(string actionName, string modelId)
	{
		ushort ModelId;
		if (ushort.TryParse(modelId, out ModelId))
		{
			if (actionName.Equals("Attack1"))
			{
				return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).atk1Sound;
			}
			if (actionName.Equals("Attack2"))
			{
				return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).atk2Sound;
			}
			if (actionName.Equals("Attack3"))
			{
				return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).atk3Sound;
			}
		}
		return null;
	}
	public string GetHitSound(string modelId)
	{
		ushort ModelId;
		if (ushort.TryParse(modelId, out ModelId))
		{
			return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).hitSound;
		}
		return null;
	}
	public string GetDeadSound(string modelId)
	{
		ushort ModelId;
		if (ushort.TryParse(modelId, out ModelId))
		{
			return GameEnvironment.GetInstance.GetRecord<ModelDataCell>((int)ModelId).deadSound;
		}
		return null;
	}
}

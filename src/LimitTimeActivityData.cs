/*
 * Loads time-limited activity records from a binary table and answers lookups on them by id or by
 * type. Each record picks its eng_ or ch_ texts once, while it loads, so a later change of
 * UseEnglish does not affect records already loaded. The getters fetch a record from
 * GameEnvironment and return one field. Two of them split the alone description at the first
 * full-width comma.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class LimitTimeActivityDataCell : table_csharp_interface
{
	public byte id;
	public byte school;
	public byte type;
	public string des;
	public string odes;
	public string odesNew;
	public uint recharge;
	public byte rank;
	public uint Load(BinaryReader br)
	{
		this.id = br.ReadByte();
		this.school = br.ReadByte();
		this.type = br.ReadByte();
		// All six strings are read in the fixed ch_/eng_ pair order whatever the language, because
		// skipping a read would shift every later field.
		string ch_des = br.ReadString();
		string eng_des = br.ReadString();
		string ch_odes = br.ReadString();
		string eng_odes = br.ReadString();
		string ch_odesNew = br.ReadString();
		string eng_odesNew = br.ReadString();
		this.recharge = br.ReadUInt32();
		this.rank = br.ReadByte();
		if (PlatformAdaptManage.GetInstance.UseEnglish)
		{
			this.des = eng_des;
			this.odes = eng_odes;
			this.odesNew = eng_odesNew;
		}
		else
		{
			this.des = ch_des;
			this.odes = ch_odes;
			this.odesNew = ch_odesNew;
		}
		return (uint)this.id;
	}
}
public class LimitTimeActivityData
{
	private static LimitTimeActivityData instance;
	public static LimitTimeActivityData GetInstance
	{
		get
		{
			if (LimitTimeActivityData.instance == null)
			{
				LimitTimeActivityData.instance = new LimitTimeActivityData();
			}
			return LimitTimeActivityData.instance;
		}
	}
	/// <summary>
	/// Scans the loaded record list in order and collects the ids whose type matches; a byte id
	/// widens to short without loss, so ids stay within 0 to 255.
	/// </summary>
	public List<short> GetIdListByType(int type)
	{
		List<short> result = new List<short>();
		List<LimitTimeActivityDataCell> cs_list = GameEnvironment.GetInstance.GetTable<LimitTimeActivityDataCell>().mItemList.FindAll((LimitTimeActivityDataCell x) => x.type == type);
		for (int i = 0; i < cs_list.Count; i++)
		{
			result.Add((short)cs_list[i].id);
		}
		return result;
	}
	public string GetActivityDescribe(short id)
	{
		return GameEnvironment.GetInstance.GetRecord<LimitTimeActivityDataCell>((int)id).des;
	}
	public string GetAloneDescribe(short id)
	{
		return GameEnvironment.GetInstance.GetRecord<LimitTimeActivityDataCell>((int)id).odes;
	}
	public string GetAloneDescribeNew(short id)
	{
		return GameEnvironment.GetInstance.GetRecord<LimitTimeActivityDataCell>((int)id).odesNew;
	}
	/// <summary>
	/// Returns the text before the first full-width comma '，'. When that comma is missing, the
	/// whole string is returned.
	/// </summary>
	public string GetAloneDescribe1(short id)
	{
		string value = this.GetAloneDescribe(id);
		int position = value.IndexOf('，');
		if (position >= 0)
		{
			value = value.Remove(position);
		}
		return value;
	}
	public string GetAloneDescribe2(short id)
	{
		string value = this.GetAloneDescribe(id);
		// When there is no comma, IndexOf returns -1 and Remove(0, 0) leaves the text whole. For
		// "A，B" the position is 1, so two characters are removed and "B" remains.
		int position = value.IndexOf('，');
		value = value.Remove(0, position + 1);
		return value;
	}
	public uint GetRechargeMin(short id)
	{
		return GameEnvironment.GetInstance.GetRecord<LimitTimeActivityDataCell>((int)id).recharge;
	}
	public byte GetRanking(short id)
	{
		return GameEnvironment.GetInstance.GetRecord<LimitTimeActivityDataCell>((int)id).rank;
	}
}

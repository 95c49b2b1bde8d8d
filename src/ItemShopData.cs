/*
 * Maps a binary table record made of an item id and a sort byte, and returns the sort of a record
 * that GameEnvironment fetches by id.
 */
using System.IO;

public class ItemShopDataCell : table_csharp_interface
{
	public ushort id;
	public byte sort;
	public uint Load(BinaryReader br)
	{
		// Fields are read in file order, ushort then byte, and the id is returned as the record
		// key.
		this.id = br.ReadUInt16();
		this.sort = br.ReadByte();
		return (uint)this.id;
	}
}
public class ItemShopData
{
	private static ItemShopData instance;
	public static ItemShopData GetInstance
	{
		get
		{
			if (ItemShopData.instance == null)
			{
				ItemShopData.instance = new ItemShopData();
			}
			return ItemShopData.instance;
		}
	}
	public byte GetSort(int id)
	{
		return GameEnvironment.GetInstance.GetRecord<ItemShopDataCell>(id).sort;
	}
}

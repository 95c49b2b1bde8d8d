/*
 * Holds one skill-upgrade record and fills it from a binary stream. Load must read the fields in
 * exactly the stored order and widths, because each read advances the stream. makeItemId is a
 * length-prefixed string that AuxiliaryData later splits on ';'.
 */
using System.IO;

public class AuxiliaryDataCell : table_csharp_interface
{
    public ushort id; //ID编号
    public ushort icon; //图标
    public byte type; //技能类型 0：炼丹     1：烹饪  2：画符
    public byte level; //等级
    public byte isMaxLevel; //是否满级 0：否       1：满级
    public uint upMoney; //升级金额
    public byte playerLv; //角色等级上限

    // 制造道具ID
    public string makeItemId;

    //------------消耗道具对应的ID
    public ushort demandItemId; //要求道具编号
    public byte demandNum; //需求数量
    public uint demandMoney; //需求游戏币

    //--------成功道具对应的ID

    public ushort sucessItemId; //成功道具对应的ID

    public uint Load(BinaryReader br)
    {
        id = br.ReadUInt16();
        icon = br.ReadUInt16();
        type = br.ReadByte();
        level = br.ReadByte();
        isMaxLevel = br.ReadByte();
        upMoney = br.ReadUInt32();
        playerLv = br.ReadByte();
        makeItemId = br.ReadString();
        demandItemId = br.ReadUInt16();
        demandNum = br.ReadByte();
        demandMoney = br.ReadUInt32();
        sucessItemId = br.ReadUInt16();

        // The returned key is the record's ushort id widened to uint.
        return id;
    }
}

/*
 * Reads one buff record from a binary stream. It consumes both the Chinese and the English name
 * and description in their fixed order so the later fields stay aligned, then keeps only the pair
 * for the language PlatformAdaptManage selects at the moment Load runs.
 */
using System.IO;

public class BuffDataCell : table_csharp_interface
{
    public ushort id; //ID
    public string name; //名称
    public string des; //描述
    public byte type; //类型
    public byte effect; //持续时间
    public byte effectPos; //特效位置
    public byte sound; //声音

    public uint Load(BinaryReader br)
    {
        id = br.ReadUInt16();
        string name_cn = br.ReadString();
        string des_cn  = br.ReadString();
        string name_en = br.ReadString();
        string des_en = br.ReadString();
        type = br.ReadByte();
        effect = br.ReadByte();
        effectPos = br.ReadByte();
        sound = br.ReadByte();

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            name = name_en;
            des = des_en;
        }
        else
        {
            name = name_cn;
            des = des_cn;
        }

        return id;
    }
}

/*
 * Reads one audio question record, a byte id then a path string, and returns the id.
 */
using System.IO;

public class AudioQuestionDataCell : table_csharp_interface
{
    public byte id; //ID编号
    public string audioPath; //音频目录

    public uint Load(BinaryReader br)
    {
        id = br.ReadByte();
        audioPath = br.ReadString();
        return id;
    }
}

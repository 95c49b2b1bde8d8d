// Stand-in for NetReader of the Scut client framework: reads one reply frame (layout in NetFrame)
// and then its body field by field, in the order the Action class asks for them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class NetReader
{
    private readonly BinaryReader reader;
    private readonly Stack<long> recordEnds = new Stack<long>();

    public NetReader(byte[] payload)
    {
        using (BinaryReader head = new BinaryReader(new MemoryStream(payload), Encoding.UTF8))
        {
            StatusCode = head.ReadInt32();
            Description = head.ReadString();
            MsgId = head.ReadInt32();
            ActionId = head.ReadInt32();
            Buffer = head.ReadBytes(payload.Length - (int)head.BaseStream.Position);
        }
        reader = new BinaryReader(new MemoryStream(Buffer), Encoding.UTF8);
    }

    /// <summary>
    /// 0 for success; otherwise the server's error code.
    /// </summary>
    public int StatusCode { get; }

    public string Description { get; }

    /// <summary>
    /// The number of the request this answers, 0 for a push.
    /// </summary>
    public int MsgId { get; }

    public int ActionId { get; }

    /// <summary>
    /// The reply body, without the frame's head.
    /// </summary>
    public byte[] Buffer { get; }

    public int getInt()
    {
        return reader.ReadInt32();
    }

    public uint getUInt()
    {
        return reader.ReadUInt32();
    }

    public short getShort()
    {
        return reader.ReadInt16();
    }

    public ushort getUShort()
    {
        return reader.ReadUInt16();
    }

    public byte getByte()
    {
        return reader.ReadByte();
    }

    public long getLong()
    {
        return reader.ReadInt64();
    }

    public ulong getULong()
    {
        return reader.ReadUInt64();
    }

    public float getFloat()
    {
        return reader.ReadSingle();
    }

    public double getDouble()
    {
        return reader.ReadDouble();
    }

    /// <summary>
    /// A DateTime sent as the int64 of DateTime.ToBinary.
    /// </summary>
    public DateTime getDateTime()
    {
        return DateTime.FromBinary(reader.ReadInt64());
    }

    public string readString()
    {
        return reader.ReadString();
    }

    /// <summary>
    /// A block sent as an int32 length and the bytes.
    /// </summary>
    public byte[] readBytes()
    {
        return reader.ReadBytes(reader.ReadInt32());
    }

    public byte[] readBytes(int count)
    {
        return reader.ReadBytes(count);
    }

    /// <summary>
    /// A record starts with its int32 byte length, so recordEnd can skip fields this client does
    /// not read.
    /// </summary>
    public void recordBegin()
    {
        int length = reader.ReadInt32();
        recordEnds.Push(reader.BaseStream.Position + length);
    }

    public void recordEnd()
    {
        reader.BaseStream.Position = recordEnds.Pop();
    }
}

// Stand-in for NetWriter of the Scut client framework: collects one request's named fields (or
// its WriteBinary block), holds the server address and the sign key, and builds the request frame
// laid out in NetFrame.
using System;
using System.Globalization;
using System.Text;

public class NetWriter
{
    private readonly StringBuilder fields = new StringBuilder();
    private byte[] binary = Array.Empty<byte>();
    private string md5Key = "";

    /// <summary>
    /// The server as "host:port".
    /// </summary>
    public string Url { get; private set; }

    public void SetUrl(string url)
    {
        Url = url;
    }

    public void SetMd5Key(string key)
    {
        md5Key = key ?? "";
    }

    public void writeInt32(string name, int value)
    {
        Append(name, value.ToString(CultureInfo.InvariantCulture));
    }

    public void writeInt64(string name, long value)
    {
        Append(name, value.ToString(CultureInfo.InvariantCulture));
    }

    public void writeWord(string name, ushort value)
    {
        Append(name, value.ToString(CultureInfo.InvariantCulture));
    }

    public void writeByte(string name, byte value)
    {
        Append(name, value.ToString(CultureInfo.InvariantCulture));
    }

    public void writeString(string name, string value)
    {
        Append(name, value ?? "");
    }

    internal void SetBinary(byte[] data)
    {
        binary = data;
    }

    /// <summary>
    /// The request frame for what was written since the last call, signed with the key; the
    /// writer is empty again afterwards.
    /// </summary>
    internal byte[] PostData(int msgId, int actionId)
    {
        string query = "MsgId=" + msgId + "&ActionId=" + actionId + fields;
        query += "&sign=" + NetFrame.Sign(query, md5Key);
        byte[] frame = NetFrame.Wrap(NetFrame.Request(query, binary));
        Clear();
        return frame;
    }

    /// <summary>
    /// Drops what a request left behind, e.g. one whose SendParameter threw.
    /// </summary>
    internal void Clear()
    {
        fields.Clear();
        binary = Array.Empty<byte>();
    }

    private void Append(string name, string value)
    {
        fields.Append('&').Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value));
    }
}

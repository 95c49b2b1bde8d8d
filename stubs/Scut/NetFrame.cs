// Stand-in for the Scut client framework's wire framing, shared by Net, NetWriter, NetReader and
// the game server stand-in. Every frame is an int32 length followed by that many bytes; numbers
// are little-endian and strings are written the way BinaryWriter.Write(string) writes them.
//   request: string query "MsgId=m&ActionId=a&name=value...&sign=md5", int32 n, n bytes of the
//            WriteBinary block
//   reply:   int32 status (0 = ok), string description, int32 msgId (0 for a push), int32
//            actionId, then the body that NetReader reads
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class NetFrame
{
    /// <summary>
    /// Reads one whole frame; null when the stream ends before one starts.
    /// </summary>
    public static byte[] Read(Stream stream)
    {
        byte[] head = ReadExactly(stream, 4);
        if (head == null)
        {
            return null;
        }
        byte[] payload = ReadExactly(stream, BitConverter.ToInt32(head, 0));
        if (payload == null)
        {
            throw new EndOfStreamException("frame cut short");
        }
        return payload;
    }

    /// <summary>
    /// Takes one whole frame from the front of <paramref name="buffer"/>, or returns null while the
    /// frame is incomplete.
    /// </summary>
    public static byte[] Take(List<byte> buffer)
    {
        if (buffer.Count < 4)
        {
            return null;
        }
        int length = BitConverter.ToInt32(buffer.GetRange(0, 4).ToArray(), 0);
        if (buffer.Count < 4 + length)
        {
            return null;
        }
        byte[] payload = buffer.GetRange(4, length).ToArray();
        buffer.RemoveRange(0, 4 + length);
        return payload;
    }

    public static byte[] Wrap(byte[] payload)
    {
        byte[] frame = new byte[4 + payload.Length];
        BitConverter.GetBytes(payload.Length).CopyTo(frame, 0);
        payload.CopyTo(frame, 4);
        return frame;
    }

    public static byte[] Request(string query, byte[] binary)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8))
        {
            bw.Write(query);
            bw.Write(binary.Length);
            bw.Write(binary);
            bw.Flush();
            return ms.ToArray();
        }
    }

    public static void ParseRequest(byte[] payload, out string query, out byte[] binary)
    {
        using (BinaryReader br = new BinaryReader(new MemoryStream(payload), Encoding.UTF8))
        {
            query = br.ReadString();
            binary = br.ReadBytes(br.ReadInt32());
        }
    }

    public static byte[] Reply(int status, string description, int msgId, int actionId, byte[] body)
    {
        using (MemoryStream ms = new MemoryStream())
        using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8))
        {
            bw.Write(status);
            bw.Write(description ?? "");
            bw.Write(msgId);
            bw.Write(actionId);
            bw.Write(body);
            bw.Flush();
            return ms.ToArray();
        }
    }

    /// <summary>
    /// The query's name/value pairs in order, unescaped.
    /// </summary>
    public static List<KeyValuePair<string, string>> ParseQuery(string query)
    {
        List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
        foreach (string part in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = part.IndexOf('=');
            string name = eq < 0 ? part : part.Substring(0, eq);
            string value = eq < 0 ? "" : part.Substring(eq + 1);
            pairs.Add(new KeyValuePair<string, string>(Uri.UnescapeDataString(name), Uri.UnescapeDataString(value)));
        }
        return pairs;
    }

    /// <summary>
    /// The sign appended to a query: MD5 over the query text plus the key, as lower-case hex.
    /// </summary>
    public static string Sign(string query, string key)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(query + key));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    private static byte[] ReadExactly(Stream stream, int count)
    {
        byte[] data = new byte[count];
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(data, read, count - read);
            if (n == 0)
            {
                return null;
            }
            read += n;
        }
        return data;
    }
}

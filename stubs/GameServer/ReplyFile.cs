// Stand-in for the game server's answers: turns a reply file into reply and push frames.
// A reply file holds one field per line, in the order NetReader reads them:
//   int 5 | uint 7 | short -2 | ushort 3 | byte 1 | long 9 | ulong 9 | float 1.5 | double 2.5
//   string text (the rest of the line) | datetime 2024-05-01 12:00:00 | bytes <base64>
//   record ... end (a record: NetReader.recordBegin/recordEnd)
//   error <code> <text> (the section answers this error status instead of 0)
//   push <actionId> (starts a push sent after the reply; the fields after it are its body)
//   none (the request itself gets no reply, only the pushes that follow: a request the server
//        answers with pushes to both players, e.g. an accepted invitation)
// Empty lines and lines starting with # are skipped. A push that reports a payment
// (PaymentPushes) is refused when the caller says so: a reply file may not announce one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

public static class ReplyFile
{
    /// <summary>
    /// Pushes that report a payment: 1809, a recharge paid (RechargeDec.OnRechargeOk).
    /// </summary>
    public static readonly int[] PaymentPushes = { 1809 };

    /// <summary>
    /// The frames answering request <paramref name="msgId"/> of <paramref name="actionId"/>: its
    /// reply first, then the pushes, each with its int32 length in front. With
    /// <paramref name="refused"/> a section of PaymentPushes is left out and handed to it.
    /// </summary>
    public static List<byte[]> Frames(string text, int msgId, int actionId, Action<int> refused = null)
    {
        List<byte[]> frames = new List<byte[]>();
        int sectionId = actionId;
        int sectionMsg = msgId;
        int status = 0;
        string description = "";
        MemoryStream body = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(body, Encoding.UTF8);
        Stack<long> records = new Stack<long>();
        int lineNo = 0;
        bool noReply = false;
        foreach (string raw in text.Split('\n'))
        {
            lineNo++;
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            int space = line.IndexOf(' ');
            string kind = space < 0 ? line : line.Substring(0, space);
            string value = space < 0 ? "" : line.Substring(space + 1).Trim();
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (kind)
            {
                case "int": bw.Write(int.Parse(value, inv)); break;
                case "uint": bw.Write(uint.Parse(value, inv)); break;
                case "short": bw.Write(short.Parse(value, inv)); break;
                case "ushort": bw.Write(ushort.Parse(value, inv)); break;
                case "byte": bw.Write(byte.Parse(value, inv)); break;
                case "long": bw.Write(long.Parse(value, inv)); break;
                case "ulong": bw.Write(ulong.Parse(value, inv)); break;
                case "float": bw.Write(float.Parse(value, inv)); break;
                case "double": bw.Write(double.Parse(value, inv)); break;
                case "string": bw.Write(value); break;
                case "datetime": bw.Write(DateTime.Parse(value, inv).ToBinary()); break;
                case "bytes":
                    byte[] data = Convert.FromBase64String(value);
                    bw.Write(data.Length);
                    bw.Write(data);
                    break;
                case "record":
                    bw.Write(0);
                    records.Push(body.Position);
                    break;
                case "end":
                    long start = records.Pop();
                    long here = body.Position;
                    body.Position = start - 4;
                    bw.Write((int)(here - start));
                    body.Position = here;
                    break;
                case "error":
                    int codeEnd = value.IndexOf(' ');
                    status = int.Parse(codeEnd < 0 ? value : value.Substring(0, codeEnd), inv);
                    description = codeEnd < 0 ? "" : value.Substring(codeEnd + 1);
                    break;
                case "none":
                    noReply = true;
                    break;
                case "push":
                    if (refused != null && Array.IndexOf(PaymentPushes, sectionId) >= 0)
                    {
                        refused(sectionId);
                    }
                    else if (!noReply || sectionMsg == 0)
                    {
                        frames.Add(NetFrame.Wrap(NetFrame.Reply(status, description, sectionMsg, sectionId, body.ToArray())));
                    }
                    sectionId = int.Parse(value, inv);
                    sectionMsg = 0;
                    status = 0;
                    description = "";
                    body.SetLength(0);
                    break;
                default:
                    throw new FormatException("line " + lineNo + ": unknown field kind '" + kind + "'");
            }
        }
        if (refused != null && Array.IndexOf(PaymentPushes, sectionId) >= 0)
        {
            refused(sectionId);
        }
        else if (!noReply || sectionMsg == 0)
        {
            frames.Add(NetFrame.Wrap(NetFrame.Reply(status, description, sectionMsg, sectionId, body.ToArray())));
        }
        return frames;
    }
}

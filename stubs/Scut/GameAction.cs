// Stand-in for GameAction of the Scut client framework: the base of every ActionNNNN class. It
// writes a request through SendParameter and reads the reply through DecodePackage.
using System;
using System.Globalization;
using System.IO;
using System.Text;

public class GameAction
{
    private ActionResult plainResult;

    public GameAction(int actionId)
    {
        ActionId = actionId;
    }

    public GameAction(uint actionId) : this((int)actionId)
    {
    }

    public int ActionId { get; }

    /// <summary>
    /// The handler for the decoded reply or push; Net.Send's own callback takes its place when one
    /// is given.
    /// </summary>
    public Action<ActionResult> Callback { get; set; }

    /// <summary>
    /// The ActionNNNN class for an id, or null when src has none.
    /// </summary>
    public static GameAction Create(int actionId)
    {
        Type type = typeof(GameAction).Assembly.GetType("Action" + actionId);
        if (type == null || !typeof(GameAction).IsAssignableFrom(type))
        {
            return null;
        }
        return (GameAction)Activator.CreateInstance(type);
    }

    /// <summary>
    /// Without an override the named parameters go out as they are, each as its text.
    /// </summary>
    protected virtual void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        if (actionParam == null)
        {
            return;
        }
        actionParam.Foreach((name, value) =>
        {
            writer.writeString(name, Convert.ToString(value, CultureInfo.InvariantCulture));
            return true;
        });
    }

    /// <summary>
    /// Without an override the reply gives an empty result; its body stays readable through
    /// ActionResult.reader.Buffer.
    /// </summary>
    protected virtual void DecodePackage(NetReader reader)
    {
        plainResult = new ActionResult();
    }

    public virtual ActionResult GetResponseData()
    {
        return plainResult;
    }

    public virtual object GetResponseDataProto()
    {
        return null;
    }

    /// <summary>
    /// Makes the request body a raw block written by <paramref name="write"/> instead of named
    /// fields.
    /// </summary>
    protected void WriteBinary(NetWriter writer, Action<BinaryWriter> write)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8, true))
            {
                write(bw);
            }
            writer.SetBinary(ms.ToArray());
        }
    }

    internal void WriteRequest(NetWriter writer, ActionParam actionParam)
    {
        SendParameter(writer, actionParam);
    }

    /// <summary>
    /// Decodes a reply body; a protobuf reply comes wrapped in an ActionResult. The result keeps
    /// the reader, so a handler can read the raw body.
    /// </summary>
    internal ActionResult Decode(NetReader reader)
    {
        DecodePackage(reader);
        ActionResult result = GetResponseData();
        if (result == null)
        {
            object proto = GetResponseDataProto();
            if (proto != null)
            {
                result = new ActionResult(proto);
            }
        }
        if (result != null)
        {
            result.reader = reader;
        }
        return result;
    }
}

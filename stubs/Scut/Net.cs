// Stand-in for Net of the Scut client framework: one TCP connection to the server named by
// netWriter's url. Send writes a request frame at once; Update, called every frame from
// Global.Update, reads what has arrived without blocking and hands each reply or push to its
// Action class and callback.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class Net
{
    public enum eNetError
    {
        /// <summary>The connection could not be made or was lost.</summary>
        eSocketError,
        /// <summary>The server answered a request with an error status.</summary>
        eErrCmd,
    }

    private class Pending
    {
        public GameAction Action;
        public Action<ActionResult> Callback;
        public bool Wait;
        public bool ShowWait;
    }

    private Socket socket;
    private readonly List<byte> received = new List<byte>();
    private readonly byte[] chunk = new byte[8192];
    private readonly SortedDictionary<int, Pending> pending = new SortedDictionary<int, Pending>();
    private int nextMsgId;
    private int disconnectNotify;

    public NetWriter netWriter { get; } = new NetWriter();

    /// <summary>
    /// Called with the error kind, action id, error code and the server's text.
    /// </summary>
    public Action<eNetError, int, int, string> NetErrorCallback;

    /// <summary>
    /// A notice read once: 0 nothing to report, 1 the connection failed or dropped, 2 the account
    /// was logged in elsewhere. Reading it clears it, so each notice is handled once.
    /// </summary>
    public int DisconnectNotify
    {
        get
        {
            int notify = disconnectNotify;
            disconnectNotify = 0;
            return notify;
        }
        set { disconnectNotify = value; }
    }

    /// <summary>
    /// The action id of the oldest request sent with Send whose reply has not come yet; 0 when
    /// none is outstanding.
    /// </summary>
    public int _WaitActionId { get; private set; }

    public static Net Create()
    {
        return new Net();
    }

    /// <summary>
    /// Sends a request and waits for its reply (see _WaitActionId). The reply goes to
    /// <paramref name="callback"/>, or to the Action class's own Callback when null;
    /// <paramref name="showWait"/> shows the WaitLayer until the reply comes.
    /// </summary>
    public void Send(int actionId, Action<ActionResult> callback = null, ActionParam actionParam = null, bool showWait = true)
    {
        Post(actionId, callback, actionParam, true, showWait);
    }

    /// <summary>
    /// Sends a request without waiting: a reply, if the server sends one, still reaches the
    /// callback.
    /// </summary>
    public void SendReplyAsync(int actionId, Action<ActionResult> callback = null, ActionParam actionParam = null)
    {
        Post(actionId, callback, actionParam, false, false);
    }

    public void Update()
    {
        if (socket == null)
        {
            return;
        }
        string lost = null;
        try
        {
            while (socket.Available > 0)
            {
                int n = socket.Receive(chunk);
                received.AddRange(new ArraySegment<byte>(chunk, 0, n));
            }
            if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
            {
                lost = "closed by the server";
            }
        }
        catch (SocketException e)
        {
            lost = e.Message;
        }
        // What arrived before the connection closed is still handed out.
        byte[] payload;
        while (socket != null && (payload = NetFrame.Take(received)) != null)
        {
            Dispatch(new NetReader(payload));
        }
        if (lost != null && socket != null)
        {
            Drop(lost);
        }
    }

    /// <summary>
    /// Closes the connection and forgets the outstanding requests; the next Send connects again.
    /// </summary>
    public void OnQuit()
    {
        Close();
    }

    private void Post(int actionId, Action<ActionResult> callback, ActionParam actionParam, bool wait, bool showWait)
    {
        if (socket == null && !Connect(actionId))
        {
            return;
        }
        GameAction action = GameAction.Create(actionId) ?? new GameAction(actionId);
        int msgId = ++nextMsgId;
        netWriter.Clear();
        action.WriteRequest(netWriter, actionParam);
        byte[] frame = netWriter.PostData(msgId, actionId);
        pending[msgId] = new Pending { Action = action, Callback = callback, Wait = wait, ShowWait = showWait };
        UpdateWaiting();
        try
        {
            socket.Send(frame);
        }
        catch (SocketException e)
        {
            Drop(e.Message);
        }
    }

    private bool Connect(int actionId)
    {
        // The stand-in's setting STANDIN_GAME_SERVER ("ip:port") points the connection at a server
        // of this machine in place of the address the server list names.
        string url = Environment.GetEnvironmentVariable("STANDIN_GAME_SERVER") ?? netWriter.Url ?? "";
        int colon = url.LastIndexOf(':');
        Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
        try
        {
            s.Connect(url.Substring(0, Math.Max(colon, 0)), int.Parse(url.Substring(colon + 1)));
        }
        catch (Exception e) when (e is SocketException || e is FormatException || e is ArgumentException)
        {
            s.Dispose();
            Debug.LogWarning("Net: cannot connect to " + url + ": " + e.Message);
            disconnectNotify = 1;
            NetErrorCallback?.Invoke(eNetError.eSocketError, actionId, 0, e.Message);
            return false;
        }
        socket = s;
        received.Clear();
        disconnectNotify = 0;
        return true;
    }

    private void Dispatch(NetReader reader)
    {
        Pending request = null;
        if (reader.MsgId != 0 && pending.Remove(reader.MsgId, out request))
        {
            UpdateWaiting();
        }
        GameAction action = request != null ? request.Action : GameAction.Create(reader.ActionId);
        Action<ActionResult> callback = request?.Callback ?? action?.Callback;
        if (reader.StatusCode != 0)
        {
            NetErrorCallback?.Invoke(eNetError.eErrCmd, reader.ActionId, reader.StatusCode, reader.Description);
            // Nothing was decoded, so the handler sees null: its failure path.
            callback?.Invoke(null);
            return;
        }
        if (action == null)
        {
            Debug.LogWarning("Net: no Action class for pushed action " + reader.ActionId);
            return;
        }
        ActionResult result = action.Decode(reader);
        callback?.Invoke(result);
    }

    private void Drop(string reason)
    {
        Debug.LogWarning("Net: connection lost: " + reason);
        Close();
        disconnectNotify = 1;
    }

    private void Close()
    {
        if (socket != null)
        {
            socket.Dispose();
            socket = null;
        }
        received.Clear();
        pending.Clear();
        UpdateWaiting();
    }

    /// <summary>
    /// Keeps _WaitActionId and the WaitLayer in step with the outstanding requests.
    /// </summary>
    private void UpdateWaiting()
    {
        int waitId = 0;
        bool show = false;
        foreach (Pending p in pending.Values)
        {
            if (p.Wait && waitId == 0)
            {
                waitId = p.Action.ActionId;
            }
            show |= p.ShowWait;
        }
        _WaitActionId = waitId;
        if (GameEnvironment.GetInstance != null)
        {
            Transform waitLayer = GameEnvironment.GetInstance.transform.Find("WaitLayer");
            if (waitLayer != null && waitLayer.gameObject.activeSelf != show)
            {
                waitLayer.gameObject.SetActive(show);
            }
        }
    }
}

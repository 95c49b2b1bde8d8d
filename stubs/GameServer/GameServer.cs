// Stand-in for the game server and its web API. On 127.0.0.1 it reads each request in Net's
// framing (NetFrame), prints it, and answers from a replies folder: <actionId>.txt for a request
// (see ReplyFile; <actionId>.<n>.txt for its n-th request where present), web/<url path>.txt for
// a web call; payment paths (with "recharge") answer unpaid unless a test's own call
// (SetPaymentAnswer) set another answer, and a push that reports a payment (ReplyFile.PaymentPushes)
// is refused from a reply file: only SetPaymentAnswer's pushes carry one. Run it as
//   GameServer <port> <webPort> <repliesDir>
// or from a test with Start/Stop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer
{
    /// <summary>
    /// What a payment path answers unless a test set something else.
    /// </summary>
    public const string UnpaidAnswer = "{\"issucceed\":false,\"error\":\"Not paid\",\"Success\":false,\"Message\":\"Not paid\"}";

    /// <summary>
    /// One request as it arrived: a game request has its action id, named fields and binary block;
    /// a web call has its path and body (ActionId 0).
    /// </summary>
    public class Request
    {
        public int ActionId;
        public List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
        public byte[] Binary = Array.Empty<byte>();
        public string Path;
        public string Body;
    }

    private readonly List<Request> received = new List<Request>();
    private readonly List<TcpClient> clients = new List<TcpClient>();
    private TcpListener game;
    private TcpListener web;
    private string repliesDir;
    private string paymentAnswer = UnpaidAnswer;
    private string paymentPushes;
    private readonly List<NetworkStream> gameStreams = new List<NetworkStream>();

    public TextWriter Output { get; set; } = Console.Out;

    public static void Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("usage: GameServer <port> <webPort> <repliesDir>");
            Environment.Exit(2);
        }
        GameServer server = new GameServer();
        server.Start(int.Parse(args[0]), int.Parse(args[1]), args[2]);
        Console.WriteLine("game server on 127.0.0.1:" + args[0] + ", web on 127.0.0.1:" + args[1] + ", replies from " + args[2]);
        ManualResetEvent quit = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) =>
        {
            e.Cancel = true;
            quit.Set();
        };
        quit.WaitOne();
        server.Stop();
    }

    /// <summary>
    /// The requests received so far, oldest first.
    /// </summary>
    public List<Request> Received
    {
        get
        {
            lock (received)
            {
                return received.ToList();
            }
        }
    }

    public void Start(int port, int webPort, string replies)
    {
        repliesDir = replies;
        game = new TcpListener(IPAddress.Loopback, port);
        game.Start();
        web = new TcpListener(IPAddress.Loopback, webPort);
        web.Start();
        Run(() => Accept(game, ServeGame));
        Run(() => Accept(web, ServeWeb));
    }

    public void Stop()
    {
        game?.Stop();
        web?.Stop();
        lock (clients)
        {
            foreach (TcpClient client in clients)
            {
                client.Dispose();
            }
            clients.Clear();
        }
    }

    /// <summary>
    /// For a test only: what the payment (recharge) paths answer from now on, and the pushes
    /// (reply-file lines from the first "push &lt;id&gt;") that the game connections get once a
    /// payment path has been answered so, as the payment service tells the game server.
    /// </summary>
    public void SetPaymentAnswer(string body, string pushes = null)
    {
        paymentAnswer = body;
        paymentPushes = pushes;
    }

    private static void Run(ThreadStart work)
    {
        new Thread(work) { IsBackground = true }.Start();
    }

    private void Accept(TcpListener listener, Action<NetworkStream> serve)
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                lock (clients)
                {
                    clients.Add(client);
                }
                Run(() =>
                {
                    try
                    {
                        using (client)
                        {
                            serve(client.GetStream());
                        }
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                    {
                    }
                    catch (Exception e)
                    {
                        Print("error: " + e.Message);
                    }
                });
            }
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
            // Stop closed the listener.
        }
    }

    private void ServeGame(NetworkStream stream)
    {
        lock (gameStreams)
        {
            gameStreams.Add(stream);
        }
        byte[] payload;
        while ((payload = NetFrame.Read(stream)) != null)
        {
            NetFrame.ParseRequest(payload, out string query, out byte[] binary);
            List<KeyValuePair<string, string>> fields = NetFrame.ParseQuery(query);
            int msgId = int.Parse(fields.First(f => f.Key == "MsgId").Value);
            int actionId = int.Parse(fields.First(f => f.Key == "ActionId").Value);
            Record(new Request { ActionId = actionId, Fields = fields, Binary = binary });
            Print("action " + actionId + ": " + string.Join(", ", fields.Select(f => f.Key + "=" + f.Value))
                + (binary.Length > 0 ? "\n  binary " + binary.Length + " bytes: " + Convert.ToHexString(binary) : ""));

            // "<id>.<n>.txt", where present, answers the n-th request of that id (from 1) in place
            // of "<id>.txt", for requests that the client sends more than once with other fields.
            int nth;
            lock (received)
            {
                nth = received.Count(r => r.ActionId == actionId);
            }
            string file = Path.Combine(repliesDir, actionId + "." + nth + ".txt");
            if (!File.Exists(file))
            {
                file = Path.Combine(repliesDir, actionId + ".txt");
            }
            List<byte[]> frames = File.Exists(file)
                ? ReplyFile.Frames(File.ReadAllText(file), msgId, actionId, id => Print("refused push " + id + " from " + file + ": a reply file may not report a payment"))
                : new List<byte[]> { NetFrame.Wrap(NetFrame.Reply(404, "No reply for action " + actionId, msgId, actionId, Array.Empty<byte>())) };
            lock (stream)
            {
                foreach (byte[] frame in frames)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }
    }

    private void ServeWeb(NetworkStream stream)
    {
        string[] requestLine = ReadLine(stream).Split(' ');
        if (requestLine.Length < 2)
        {
            return;
        }
        int length = 0;
        string header;
        while ((header = ReadLine(stream)).Length > 0)
        {
            if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
            {
                length = int.Parse(header.Substring(15).Trim());
            }
        }
        byte[] data = new byte[length];
        int got = 0;
        while (got < length)
        {
            int n = stream.Read(data, got, length - got);
            if (n == 0)
            {
                break;
            }
            got += n;
        }
        string body = Encoding.UTF8.GetString(data, 0, got);
        string path = requestLine[1].Split('?')[0].Trim('/');
        Record(new Request { Path = path, Body = body });
        Print("web " + requestLine[0] + " /" + path + (body.Length > 0 ? ": " + body : ""));

        int status = 200;
        string answer = null;
        byte[] content = null;
        string file = Path.Combine(repliesDir, "web", path + ".txt");
        if (path.Contains("recharge", StringComparison.OrdinalIgnoreCase))
        {
            answer = paymentAnswer;
        }
        else if (path == "Auth/CheckInLand" && File.Exists(file))
        {
            // The region check: the file holds ret (2 passes, 1 refuses), which the answer signs
            // with the request's r the way LoginLayer.CheckIpInLand verifies it.
            string ret = File.ReadAllText(file).Trim();
            string r = requestLine[1].Contains("r=") ? Uri.UnescapeDataString(requestLine[1].Substring(requestLine[1].IndexOf("r=") + 2).Split('&')[0]) : "";
            answer = "{\"ret\":" + ret + ",\"key\":\"" + GlobalMethod.GetMD5WithString(ret + "check" + r) + "\"}";
        }
        else if (File.Exists(file))
        {
            // As stored: update files are packed (binary).
            content = File.ReadAllBytes(file);
        }
        else
        {
            status = 404;
            answer = "No reply for /" + path;
        }
        content = content ?? Encoding.UTF8.GetBytes(answer);
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found")
            + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(content, 0, content.Length);
        if (path.Contains("recharge", StringComparison.OrdinalIgnoreCase) && paymentPushes != null)
        {
            // The frames after the first: that one is the empty section before the first push.
            List<byte[]> pushes = ReplyFile.Frames(paymentPushes, 0, 0).Skip(1).ToList();
            lock (gameStreams)
            {
                foreach (NetworkStream game in gameStreams)
                {
                    try
                    {
                        lock (game)
                        {
                            pushes.ForEach(frame => game.Write(frame, 0, frame.Length));
                        }
                    }
                    catch (Exception e) when (e is IOException || e is ObjectDisposedException)
                    {
                        // A connection the client has closed.
                    }
                }
            }
        }
    }

    /// <summary>
    /// One header line without its line end; empty at the blank line or the end of the stream.
    /// </summary>
    private static string ReadLine(NetworkStream stream)
    {
        List<byte> line = new List<byte>();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
        {
            line.Add((byte)b);
        }
        return Encoding.ASCII.GetString(line.ToArray()).TrimEnd('\r');
    }

    private void Record(Request request)
    {
        lock (received)
        {
            received.Add(request);
        }
    }

    private void Print(string text)
    {
        lock (Output)
        {
            Output.WriteLine(text);
            Output.Flush();
        }
    }
}

// Part of the plain stand-in of the game server (not the real server).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>WebSocket (JSON text messages) and plain HTTP GET on 127.0.0.1.</summary>
    public class Server
    {
        private const string WsGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private readonly object logLock = new object();
        private readonly List<WebSocket> sockets = new List<WebSocket>();
        private readonly List<Session> sessions = new List<Session>();
        private readonly CancellationTokenSource cts = new CancellationTokenSource();
        private TcpListener listener;

        public Server(int port)
        {
            Port = port;
            Lobby.AddRooms(State);
        }

        public int Port { get; private set; }
        public string WebRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "www");
        public TextWriter Log { get; set; } = Console.Out;
        public State State { get; } = new State();
        public Handlers Handlers { get; } = new Handlers();

        /// <summary>Raised with each received text message.</summary>
        public event Action<string> Received;

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            State.BaseUrl = "http://127.0.0.1:" + Port + "/";
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            cts.Cancel();
            listener?.Stop();
            lock (sessions)
            {
                foreach (var ws in sockets) ws.Abort();
            }
        }

        /// <summary>Sends the text to every connected client.</summary>
        public void Push(string json)
        {
            Session[] all;
            lock (sessions) all = sessions.ToArray();
            lock (State.Pushed) State.Pushed.Add(json);
            foreach (var s in all) s.Send(json);
        }

        private void Write(string line)
        {
            lock (logLock)
            {
                Log.WriteLine(line);
                Log.Flush();
            }
        }

        private async Task AcceptLoop()
        {
            while (!cts.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(cts.Token); }
                catch { break; }
                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    string head = ReadHead(stream);
                    if (head == null) return;
                    var lines = head.Split("\r\n");
                    var first = lines[0].Split(' ');
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 1; i < lines.Length; i++)
                    {
                        int colon = lines[i].IndexOf(':');
                        if (colon > 0) headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
                    }
                    string method = first[0], path = first.Length > 1 ? first[1] : "/";
                    if (headers.TryGetValue("Upgrade", out var up) && up.Contains("websocket", StringComparison.OrdinalIgnoreCase))
                        await ServeWebSocket(stream, headers, client.Client.RemoteEndPoint?.ToString());
                    else
                        ServeHttp(stream, method, path);
                }
                catch
                {
                    // A client that closes or errors is dropped quietly.
                }
            }
        }

        private static string ReadHead(NetworkStream stream)
        {
            var bytes = new List<byte>();
            while (bytes.Count < 16384)
            {
                int b = stream.ReadByte();
                if (b < 0) return null;
                bytes.Add((byte)b);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n')
                    return Encoding.ASCII.GetString(bytes.ToArray(), 0, n - 4);
            }
            return null;
        }

        private void ServeHttp(Stream stream, string method, string path)
        {
            string rel = Uri.UnescapeDataString(path.Split('?')[0]).TrimStart('/');
            string root = Path.GetFullPath(WebRoot);
            string file = Path.GetFullPath(Path.Combine(root, rel));
            int status = 404;
            byte[] body = Encoding.UTF8.GetBytes("not found\n");
            if (method != "GET") { status = 405; body = Encoding.UTF8.GetBytes("method not allowed\n"); }
            else if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file)) { status = 200; body = File.ReadAllBytes(file); }
            string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Method Not Allowed";
            string type = Path.GetExtension(file).ToLowerInvariant() switch
            {
                ".json" => "application/json", ".txt" => "text/plain; charset=utf-8", ".png" => "image/png",
                ".jpg" or ".jpeg" => "image/jpeg", _ => "application/octet-stream",
            };
            if (status != 200) type = "text/plain; charset=utf-8";
            string headerText = $"HTTP/1.1 {status} {reason}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(headerText));
            stream.Write(body);
            stream.Flush();
            Write($"http {method} {path} {status}");
        }

        private async Task ServeWebSocket(Stream stream, Dictionary<string, string> headers, string remote)
        {
            if (!headers.TryGetValue("Sec-WebSocket-Key", out var key))
            {
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                return;
            }
            string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + WsGuid)));
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n"));
            stream.Flush();

            var ws = WebSocket.CreateFromStream(stream, new WebSocketCreationOptions { IsServer = true, KeepAliveInterval = TimeSpan.Zero });
            var sendLock = new SemaphoreSlim(1, 1);
            async Task Send(string json)
            {
                await sendLock.WaitAsync();
                try
                {
                    Write("send " + json);
                    await ws.SendAsync(Encoding.UTF8.GetBytes(json), WebSocketMessageType.Text, true, cts.Token);
                }
                catch { }
                finally { sendLock.Release(); }
            }
            var session = new Session(State, remote, Send);
            lock (sessions) { sessions.Add(session); sockets.Add(ws); }
            Write("connect " + remote);
            try
            {
                var buffer = new byte[8192];
                var message = new MemoryStream();
                while (ws.State == WebSocketState.Open)
                {
                    var r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), cts.Token);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        break;
                    }
                    message.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    string text = Encoding.UTF8.GetString(message.ToArray());
                    message.SetLength(0);
                    if (r.MessageType == WebSocketMessageType.Text) await OnText(text, session);
                }
            }
            catch { }
            finally
            {
                lock (sessions) { sessions.Remove(session); sockets.Remove(ws); }
                Write("disconnect " + remote);
                ws.Dispose();
            }
        }

        private async Task OnText(string text, Session session)
        {
            Write("recv " + text);
            Received?.Invoke(text);
            JsonObject request = null;
            int cmd = 0;
            try { request = JsonNode.Parse(text) as JsonObject; }
            catch (JsonException) { }
            if (request == null || !(request["cmd"] is JsonValue value) || !value.TryGetValue(out cmd))
            {
                Write("bad " + text);
                return;
            }
            JsonObject reply;
            try { reply = Handlers.Handle(cmd, request, session); }
            catch (Exception e) { Write($"error cmd {cmd}: {e.Message}"); return; }
            if (reply != null) await session.Send(reply.ToJsonString());
        }
    }
}

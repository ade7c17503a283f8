using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// A WebSocket connection whose messages wait in queues until they are read on the frame;
/// error holds the reason once the connection failed or closed.
/// </summary>
public class vv
{
    private readonly ClientWebSocket socket = new ClientWebSocket();
    private readonly ConcurrentQueue<string> texts = new ConcurrentQueue<string>();
    private readonly ConcurrentQueue<byte[]> binaries = new ConcurrentQueue<byte[]>();
    private readonly SemaphoreSlim sending = new SemaphoreSlim(1, 1);
    public volatile string error;
    public volatile bool connected;

    public vv(string url)
    {
        Task.Run(() => Run(url));
    }

    private async Task Run(string url)
    {
        try
        {
            await socket.ConnectAsync(new Uri(url), CancellationToken.None);
            connected = true;
            byte[] buffer = new byte[16384];
            System.IO.MemoryStream message = new System.IO.MemoryStream();
            while (true)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    error = "closed by server";
                    return;
                }
                message.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage)
                {
                    continue;
                }
                byte[] data = message.ToArray();
                message.SetLength(0);
                if (result.MessageType == WebSocketMessageType.Text)
                {
                    texts.Enqueue(Encoding.UTF8.GetString(data));
                }
                else
                {
                    binaries.Enqueue(data);
                }
            }
        }
        catch (Exception e)
        {
            if (error == null)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }
    }

    /// <summary>The next text message, or null.</summary>
    public string pcp()
    {
        string text;
        return texts.TryDequeue(out text) ? text : null;
    }

    /// <summary>The next binary message, or null.</summary>
    public byte[] pcs()
    {
        byte[] data;
        return binaries.TryDequeue(out data) ? data : null;
    }

    public void pco(string message)
    {
        Send(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text);
    }

    public void pcr(byte[] data)
    {
        Send(new ArraySegment<byte>(data), WebSocketMessageType.Binary);
    }

    private void Send(ArraySegment<byte> data, WebSocketMessageType type)
    {
        if (socket.State != WebSocketState.Open)
        {
            throw new InvalidOperationException("socket is not open");
        }
        Task.Run(async () =>
        {
            await sending.WaitAsync();
            try
            {
                await socket.SendAsync(data, type, true, CancellationToken.None);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            finally
            {
                sending.Release();
            }
        });
    }

    /// <summary>Closes the connection; reading goes on returning what is queued.</summary>
    public void pct()
    {
        if (error == null)
        {
            error = "closed";
        }
        try
        {
            socket.Abort();
        }
        catch (Exception)
        {
        }
    }
}

/// <summary>
/// The client's one WebSocket: connection events and messages are queued by the socket and
/// raised on the frame by Dispatch_Message.
/// </summary>
public static class NewWebSocket
{
    public delegate void DelegateOpen(string error);
    public delegate void DelegateError(string error);
    public delegate void DelegateRecvBytes(byte[] data);
    public delegate void DelegateRecvString(string text);

    private static DelegateOpen onOpen;
    private static DelegateError onError;
    private static DelegateRecvBytes onRecvBytes;
    private static DelegateRecvString onRecvString;
    private static vv socket;
    private static bool opened;

    public static void AddListenerMsg_Open(DelegateOpen handler) { onOpen += handler; }
    public static void AddListenerMsg_Error(DelegateError handler) { onError += handler; }
    public static void AddListenerMsg_RecvBytes(DelegateRecvBytes handler) { onRecvBytes += handler; }
    public static void AddListenerMsg_RecvString(DelegateRecvString handler) { onRecvString += handler; }

    public static void Connect(string url, bool binary)
    {
        Close();
        opened = false;
        socket = new vv(url);
    }

    public static void Close()
    {
        if (socket != null)
        {
            socket.pct();
            socket = null;
        }
    }

    public static void Send(string text)
    {
        if (socket == null)
        {
            throw new InvalidOperationException("not connected");
        }
        socket.pco(text);
    }

    public static void Send(byte[] data)
    {
        if (socket == null)
        {
            throw new InvalidOperationException("not connected");
        }
        socket.pcr(data);
    }

    /// <summary>Raises the queued events: open, then each message, then the error that ended the connection.</summary>
    public static void Dispatch_Message()
    {
        vv current = socket;
        if (current == null)
        {
            return;
        }
        if (!opened && current.connected)
        {
            opened = true;
            if (onOpen != null) onOpen(string.Empty);
        }
        for (string text = current.pcp(); text != null && socket == current; text = current.pcp())
        {
            if (onRecvString != null) onRecvString(text);
        }
        for (byte[] data = current.pcs(); data != null && socket == current; data = current.pcs())
        {
            if (onRecvBytes != null) onRecvBytes(data);
        }
        if (socket == current && current.error != null)
        {
            socket = null;
            current.pct();
            if (onError != null) onError(current.error);
        }
    }
}

/*
 * Connects on a pool thread started by the constructor. A single receive loop joins fragments into
 * whole messages and queues them as UTF-8 strings or as byte arrays. Callers poll ReceiveText and
 * ReceiveBinary and check connected and error, because nothing is raised to them. Each send runs
 * on its own pool task behind a one-slot semaphore, since a ClientWebSocket allows only one send
 * in flight. Close aborts the socket, which ends the receive loop through an exception whose
 * message is dropped because error is already set.
 */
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
public class WebSocketConnection
{
    private readonly ClientWebSocket socket = new ClientWebSocket();
    private readonly ConcurrentQueue<string> texts = new ConcurrentQueue<string>();
    private readonly ConcurrentQueue<byte[]> binaries = new ConcurrentQueue<byte[]>();
    private readonly SemaphoreSlim sending = new SemaphoreSlim(1, 1);
    public volatile string error;
    public volatile bool connected;

    public WebSocketConnection(string url)
    {
        // The constructor returns at once. connected stays false until the handshake completes,
        // and a failed connect shows up only in error.
        Task.Run(() => Run(url));
    }

    private async Task Run(string url)
    {
        try
        {
            await socket.ConnectAsync(new Uri(url), CancellationToken.None);
            connected = true;
            // Each receive fills at most 16 KB. A longer message arrives in pieces that build up
            // in message until EndOfMessage.
            byte[] buffer = new byte[16384];
            System.IO.MemoryStream message = new System.IO.MemoryStream();
            while (true)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    // A close frame ends the loop, but connected stays true, so error is the field
                    // that shows the connection is gone.
                    error = "closed by server";
                    return;
                }
                message.Write(buffer, 0, result.Count);
                if (!result.EndOfMessage)
                {
                    continue;
                }
                byte[] data = message.ToArray();
                // ToArray has already copied the bytes out, so SetLength(0) can reuse the stream
                // for the next message.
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
                // The first reason set is kept, so a Close or a failed send that came earlier is
                // not overwritten. The inner exception's message is preferred when there is one.
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }
    }

    /// <summary>The next text message, or null.</summary>
    public string ReceiveText()
    {
        string text;
        return texts.TryDequeue(out text) ? text : null;
    }

    /// <summary>The next binary message, or null.</summary>
    public byte[] ReceiveBinary()
    {
        byte[] data;
        return binaries.TryDequeue(out data) ? data : null;
    }

    public void SendText(string message)
    {
        Send(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)), WebSocketMessageType.Text);
    }

    public void SendBinary(byte[] data)
    {
        Send(new ArraySegment<byte>(data), WebSocketMessageType.Binary);
    }

    private void Send(ArraySegment<byte> data, WebSocketMessageType type)
    {
        // This state check runs on the caller's thread and throws there. A failure of the send
        // itself happens later on the pool and lands only in error.
        if (socket.State != WebSocketState.Open)
        {
            throw new InvalidOperationException("socket is not open");
        }
        // Send returns before the bytes go out. Each call waits on its own pool task for the
        // one-slot semaphore.
        Task.Run(async () =>
        {
            await sending.WaitAsync();
            try
            {
                await socket.SendAsync(data, type, true, CancellationToken.None);
            }
            catch (Exception e)
            {
                // Unlike the receive path, a send failure overwrites any earlier error.
                error = e.Message;
            }
            finally
            {
                sending.Release();
            }
        });
    }

    /// <summary>Closes the connection; reading goes on returning what is queued.</summary>
    public void Close()
    {
        if (error == null)
        {
            error = "closed";
        }
        try
        {
            // Abort drops the connection without a close handshake and makes the pending
            // ReceiveAsync throw, which ends Run.
            socket.Abort();
        }
        catch (Exception)
        {
        }
    }
}

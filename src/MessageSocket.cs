/*
 * Turns one WebSocketConnection, held in a static field, into events. Connect replaces the socket
 * and picks text or binary mode. Each Poll first checks the socket's error text, then raises the
 * open event once, then drains every waiting message of the chosen kind. Subscriptions use
 * compare-and-swap loops so handlers can be added from any thread, but events fire on whichever
 * thread calls Poll or Send. After an error the socket is closed and the field cleared until the
 * next Connect.
 */
using System;

/// <summary>
/// Static hub that drains one socket and raises open, text, binary or error events; every member
/// shares the single static socket field.
/// </summary>
public static class MessageSocket
{
	public static event MessageSocket.NotifyHandler Notified
	{
		add
		{
			// The handler is combined into a snapshot, which is published only if the field still
			// holds that snapshot; otherwise CompareExchange hands back the newer list and the
			// loop retries on it, so a concurrent subscription is never lost.
			MessageSocket.NotifyHandler current = MessageSocket.notified;
			MessageSocket.NotifyHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.NotifyHandler>(ref MessageSocket.notified, (MessageSocket.NotifyHandler)Delegate.Combine(previous, value), current);
			}
			while (current != previous);
		}
		remove
		{
			// Same retry loop using Delegate.Remove; removing a handler that was never added
			// leaves the list as it is, and the loop ends after one pass.
			MessageSocket.NotifyHandler current = MessageSocket.notified;
			MessageSocket.NotifyHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.NotifyHandler>(ref MessageSocket.notified, (MessageSocket.NotifyHandler)Delegate.Remove(previous, value), current);
			}
			while (current != previous);
		}
	}

	/// <summary>
	/// The other three events repeat this pattern, each on its own backing field.
	/// </summary>
	public static event MessageSocket.BinaryHandler BinaryReceived
	{
		add
		{
			MessageSocket.BinaryHandler current = MessageSocket.binaryReceived;
			MessageSocket.BinaryHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.BinaryHandler>(ref MessageSocket.binaryReceived, (MessageSocket.BinaryHandler)Delegate.Combine(previous, value), current);
			}
			while (current != previous);
		}
		remove
		{
			MessageSocket.BinaryHandler current = MessageSocket.binaryReceived;
			MessageSocket.BinaryHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.BinaryHandler>(ref MessageSocket.binaryReceived, (MessageSocket.BinaryHandler)Delegate.Remove(previous, value), current);
			}
			while (current != previous);
		}
	}

	public static event MessageSocket.TextHandler TextReceived
	{
		add
		{
			MessageSocket.TextHandler current = MessageSocket.textReceived;
			MessageSocket.TextHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.TextHandler>(ref MessageSocket.textReceived, (MessageSocket.TextHandler)Delegate.Combine(previous, value), current);
			}
			while (current != previous);
		}
		remove
		{
			MessageSocket.TextHandler current = MessageSocket.textReceived;
			MessageSocket.TextHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.TextHandler>(ref MessageSocket.textReceived, (MessageSocket.TextHandler)Delegate.Remove(previous, value), current);
			}
			while (current != previous);
		}
	}

	public static event MessageSocket.ErrorHandler ErrorOccurred
	{
		add
		{
			MessageSocket.ErrorHandler current = MessageSocket.errorOccurred;
			MessageSocket.ErrorHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.ErrorHandler>(ref MessageSocket.errorOccurred, (MessageSocket.ErrorHandler)Delegate.Combine(previous, value), current);
			}
			while (current != previous);
		}
		remove
		{
			MessageSocket.ErrorHandler current = MessageSocket.errorOccurred;
			MessageSocket.ErrorHandler previous;
			do
			{
				previous = current;
				current = System.Threading.Interlocked.CompareExchange<MessageSocket.ErrorHandler>(ref MessageSocket.errorOccurred, (MessageSocket.ErrorHandler)Delegate.Remove(previous, value), current);
			}
			while (current != previous);
		}
	}

	public static void Poll()
	{
		// Doing nothing here lets Poll be called before Connect or after Close.
		if (MessageSocket.socket == null)
		{
			return;
		}
		// Errors are checked first, so a failed socket never raises open or delivers messages. The
		// field is nulled before the handler runs, so a handler that calls Connect keeps its new
		// socket.
		if (MessageSocket.socket.error != null && MessageSocket.socket.error.Length > 0)
		{
			string text = MessageSocket.socket.error;
			MessageSocket.socket.Close();
			MessageSocket.socket = null;
			if (MessageSocket.errorOccurred != null)
			{
				MessageSocket.errorOccurred(text);
			}
			return;
		}
		// The open event comes once a socket, on the first call after it connected.
		if (!MessageSocket.opened && MessageSocket.socket.connected)
		{
			// The flag is set before raising the event, so a handler that calls Poll again does
			// not get a second open event.
			MessageSocket.opened = true;
			if (MessageSocket.notified != null)
			{
				MessageSocket.notified(string.Empty);
			}
		}
		// Keeps reading until the socket returns null or a handler closed it; messages still arrive
		// and are discarded when no handler is subscribed.
		while (MessageSocket.socket != null)
		{
			if (MessageSocket.useBinary)
			{
				// A null result ends this drain without closing the socket; the next Poll reads
				// again.
				byte[] array = MessageSocket.socket.ReceiveBinary();
				if (array == null)
				{
					break;
				}
				if (MessageSocket.binaryReceived != null)
				{
					MessageSocket.binaryReceived(array);
				}
			}
			else
			{
				string text2 = MessageSocket.socket.ReceiveText();
				if (text2 == null)
				{
					break;
				}
				if (MessageSocket.textReceived != null)
				{
					MessageSocket.textReceived(text2);
				}
			}
		}
	}

	/// <summary>
	/// Opens a new socket to the URL in place of the current one; binary picks the messages Poll
	/// raises.
	/// </summary>
	public static void Connect(string url, bool binary)
	{
		// Closing first keeps the earlier socket from staying open, and resetting opened lets the
		// new socket raise its own open event.
		MessageSocket.Close();
		MessageSocket.useBinary = binary;
		MessageSocket.opened = false;
		MessageSocket.socket = new WebSocketConnection(url);
	}

	public static void Close()
	{
		// Close raises no error event and leaves opened as it is; Connect resets it.
		if (MessageSocket.socket != null)
		{
			MessageSocket.socket.Close();
		}
		MessageSocket.socket = null;
	}

	public static void Send(string message)
	{
		// Same error handling as Poll: a pending error is reported instead of sending, and the
		// message is dropped.
		if (MessageSocket.socket.error != null && MessageSocket.socket.error.Length > 0)
		{
			string text = MessageSocket.socket.error;
			MessageSocket.socket.Close();
			MessageSocket.socket = null;
			if (MessageSocket.errorOccurred != null)
			{
				MessageSocket.errorOccurred(text);
			}
			return;
		}
		MessageSocket.socket.SendText(message);
	}

	public static void Send(byte[] data)
	{
		if (MessageSocket.socket.error != null && MessageSocket.socket.error.Length > 0)
		{
			string text = MessageSocket.socket.error;
			MessageSocket.socket.Close();
			MessageSocket.socket = null;
			if (MessageSocket.errorOccurred != null)
			{
				MessageSocket.errorOccurred(text);
			}
			return;
		}
		MessageSocket.socket.SendBinary(data);
	}

	private static MessageSocket.BinaryHandler binaryReceived;

	private static MessageSocket.TextHandler textReceived;

	private static MessageSocket.ErrorHandler errorOccurred;

	/// <summary>
	/// The one socket shared by every member; null means never connected, closed, or dropped after
	/// an error.
	/// </summary>
	private static WebSocketConnection socket;

	/// <summary>
	/// Set by Connect; decides whether Poll calls ReceiveBinary or ReceiveText, so only one message
	/// event fires for a given socket.
	/// </summary>
	private static bool useBinary;

	private static bool opened;

	private static MessageSocket.NotifyHandler notified = null;

	/// <summary>
	/// Raised with an empty string when the socket connects.
	/// </summary>
	public delegate void NotifyHandler(string value);

	public delegate void BinaryHandler(byte[] data);

	public delegate void TextHandler(string data);

	public delegate void ErrorHandler(string error);
}

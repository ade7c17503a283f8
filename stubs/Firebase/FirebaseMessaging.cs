// Stand-in of Firebase Cloud Messaging (not Firebase): topics are kept, messages come from Deliver (the host's console).
using System;
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public class FirebaseNotification
    {
        public string Body { get; set; }
    }

    public class FirebaseMessage
    {
        public string From { get; set; }
        public FirebaseNotification Notification { get; set; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; private set; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; private set; }
    }

    public static class FirebaseMessaging
    {
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived;
        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
        /// <summary>The topics subscribed to, in order.</summary>
        public static readonly List<string> Topics = new List<string>();

        /// <summary>The registration token the service gave this app, handed to the listeners with each subscription.</summary>
        public static readonly string Token = Guid.NewGuid().ToString("N");

        public static void Subscribe(string topic)
        {
            if (!Topics.Contains(topic)) Topics.Add(topic);
            TokenReceived?.Invoke(null, new TokenReceivedEventArgs(Token));
        }

        /// <summary>Delivers a message to the listeners if it was sent to a subscribed topic.</summary>
        public static void Deliver(string topic, string body)
        {
            if (!Topics.Contains(topic)) return;
            FirebaseMessage m = new FirebaseMessage { From = topic, Notification = new FirebaseNotification { Body = body } };
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(m));
        }
    }
}

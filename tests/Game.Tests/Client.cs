using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// The client as the host starts it, against the server stand-in run in the test on a free
    /// port: the Resources are a copy whose client config names that port.
    /// </summary>
    public sealed class Client : IDisposable
    {
        public readonly GameServer.Server Server;
        public readonly List<string> Received = new List<string>();
        readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        public Client(bool startServer = true)
        {
            Debug.output = null;
            // The frames block a pool thread: on two cores the pool would hold the socket's connect back past the next try.
            ThreadPool.SetMinThreads(8, 8);
            Server = new GameServer.Server(0) { Log = TextWriter.Null };
            Server.Received += text => { lock (Received) Received.Add(text); };
            if (startServer) Server.Start();
            Copy(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(dir, "Resources"));
            string config = Path.Combine(dir, "Resources", "Config", "JsonConfig.json");
            File.WriteAllText(config, File.ReadAllText(config).Replace("8600", Server.Port.ToString()));
            Resources.root = Path.Combine(dir, "Resources");
            Application.persistentDataPath = Path.Combine(dir, "prefs");
            EngineLoop.Reset();
            GameSocketManager.ServerIP = string.Empty;
            GameSocketManager.isReconnect = false;
            LoginManager.isGetAdUrl = false;
            // A new start of the player: the Boot of an earlier test no longer listens to the socket.
            foreach (string e in new[] { "OnReconnectStatus", "OnSocketError" })
                typeof(GameSocketManager).GetField(e, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Host.SceneTable.Register();
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (string d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        public void Start()
        {
            SceneManager.LoadNow("Boot");
        }

        /// <summary>Runs frames of the given game time, sleeping a little each so that the network has real time, until the condition holds.</summary>
        public bool RunUntil(Func<bool> done, float step = 1f / 30f, int maxFrames = 1200, int sleepMs = 20)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                EngineLoop.Frame(step);
                Thread.Sleep(sleepMs);
            }
            return done();
        }

        /// <summary>A host command (click PATH, type PATH TEXT, …) as the host runs it.</summary>
        public void Do(string command)
        {
            double wait;
            Host.Program.Run(command, out wait);
        }

        public string Text(string path)
        {
            return Host.Program.Find(path).GetComponent<UnityEngine.UI.Text>().text;
        }

        public bool Shows(string path)
        {
            string screen = Host.Program.Show();
            return screen.Contains(path + "\n") || screen.Contains(path + " ");
        }

        public int CountReceived(string part)
        {
            lock (Received) return Received.FindAll(r => r.Contains(part)).Count;
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            GameSocketManager.CloseSocket();
            Server.Stop();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}

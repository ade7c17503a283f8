// Part of the plain stand-in of the game server (not the real server).
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        private const string ConfigPath = "src/Resources/Config/JsonConfig.json";

        public static int Main(string[] args)
        {
            string config = args.Length > 0 ? args[0] : FindConfig();
            if (config == null || !File.Exists(config))
            {
                Console.Error.WriteLine("config not found: " + (config ?? ConfigPath));
                return 1;
            }
            int port = JsonNode.Parse(File.ReadAllText(config))["ip_data"][0]["port"].GetValue<int>();
            var server = new Server(port);
            server.Start();
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit")
                {
                    server.Stop();
                    return 0;
                }
                if (line.StartsWith("push "))
                {
                    string json = line.Substring(5).Trim();
                    try { JsonNode.Parse(json); }
                    catch (JsonException) { Console.WriteLine("not JSON: " + json); continue; }
                    server.Push(json);
                    Console.WriteLine("pushed");
                }
                else if (line.Length > 0)
                {
                    Console.WriteLine("commands: push {json} (send to all clients) | quit");
                }
            }
            Thread.Sleep(Timeout.Infinite); // end of input: keep serving until killed
            return 0;
        }

        /// <summary>The client config, looked up from the current directory and then each parent.</summary>
        private static string FindConfig()
        {
            for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, ConfigPath);
                if (File.Exists(path)) return path;
            }
            return null;
        }
    }
}

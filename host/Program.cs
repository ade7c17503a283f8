// The example that plays the Unity player's part: loads the start scene, runs frames, reads commands.
using System;
using System.Collections.Concurrent;

using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Stands in for the player: each frame advances the engine by a fixed step, and a background
    /// thread feeds stdin lines in as commands, which are taken only once the previous command's
    /// wait has passed.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Seconds of game time per frame, and the basis of the real sleep between frames.
        /// </summary>
        const float Step = 1f / 30f;

        /// <summary>Options: --identifier ID, --platform NAME (a RuntimePlatform), --seed N (UnityEngine.Random), --log (the game's log on standard error).</summary>
        public static int Main(string[] args)
        {
            // The game's log is discarded by default; it is set here before the options are
            // parsed, so a later --log can still switch it on.
            Debug.output = null;
            // Each option other than --log takes the following argument as its value, and the ++i
            // skips over it; unrecognised arguments are ignored.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--identifier") Application.identifier = args[++i];
                else if (args[i] == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
                else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
                else if (args[i] == "--log") Debug.output = Console.Error;
            }
            // The loader must be registered before the first scene is loaded, or "Boot" would have
            // nothing to build it from.
            SceneTable.Register();
            SceneManager.LoadNow("Boot");
            BlockingCollection<string> input = new BlockingCollection<string>();
            // A background thread, so it does not keep the process alive once Main returns; at end
            // of input CompleteAdding lets the loop below see IsCompleted and exit.
            new Thread(() => { string l; while ((l = Console.ReadLine()) != null) input.Add(l); input.CompleteAdding(); }) { IsBackground = true }.Start();
            double until = 0;
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                // Frames keep running during a wait: after "wait 2", until is now+2, so roughly 60
                // frames pass before the next command is taken.
                if (clock.Elapsed.TotalSeconds >= until)
                {
                    string line;
                    // TryTake does not block, so frames run on while no command is queued.
                    if (input.TryTake(out line))
                    {
                        double wait;
                        if (!Run(line.Trim(), out wait)) return 0;
                        until = clock.Elapsed.TotalSeconds + wait;
                    }
                    else if (input.IsCompleted) return 0;
                }
                EngineLoop.Frame(Step);
                // (int)(33.33) gives a 33 ms sleep; the time Frame itself takes is not subtracted.
                Thread.Sleep((int)(Step * 1000));
            }
        }

        /// <summary>Runs one command; false quits. wait is how long to run frames before the next one.</summary>
        public static bool Run(string line, out double wait)
        {
            wait = 0;
            // At most three parts, so for "type PATH TEXT" the text keeps its inner spaces as
            // parts[2].
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            switch (parts[0])
            {
                case "quit": return false;
                // The invariant culture makes "0.5" parse the same under any locale.
                case "wait": wait = double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture); break;
                case "show": Console.Write(Show()); break;
                case "click":
                    {
                        // The path is the rest of the line, so unlike type's path it may contain
                        // spaces.
                        GameObject go = Find(line.Substring(parts[0].Length).Trim());
                        if (go != null) Pointer.Click(go);
                        break;
                    }
                case "type":
                    {
                        GameObject go = Find(parts[1]);
                        InputField field = go == null ? null : go.GetComponent<InputField>();
                        // A type command with no text types an empty string.
                        if (field != null) field.Type(parts.Length > 2 ? parts[2] : string.Empty);
                        else if (go != null) Console.WriteLine("no input field at " + parts[1]);
                        break;
                    }
                case "notify":
                    // Substring(6) drops the word "notify" and sends the rest to everyone on the
                    // alluser topic.
                    Firebase.Messaging.FirebaseMessaging.Deliver("/topics/alluser", line.Substring(6).Trim());
                    break;
                default: Console.WriteLine("commands: show, click PATH, type PATH TEXT, wait SECONDS, notify TEXT, quit"); break;
            }
            return true;
        }

        /// <summary>The active object at a path; PATH#N is the Nth (from 0) of same-named objects there.</summary>
        public static GameObject Find(string path)
        {
            // A '#' at index 0 is part of the name, not a suffix.
            int hash = path.LastIndexOf('#'), n = 0;
            if (hash > 0) { n = int.Parse(path.Substring(hash + 1)); path = path.Substring(0, hash); }
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.activeInHierarchy && Path(go.transform) == path && n-- == 0) return go;
            Console.WriteLine("nothing active at " + path);
            return null;
        }

        static string Path(Transform t)
        {
            // A root "Canvas" with a child "Ok" gives "Canvas/Ok".
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }

        /// <summary>Every active object's path, with its text (UI or 3D), mesh, input field, toggle, image sprite and button state.</summary>
        public static string Show()
        {
            StringBuilder b = new StringBuilder();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                // && binds tighter than ||, so only root objects with hide flags are skipped;
                // their children are still listed.
                if (!go.activeInHierarchy || go.transform.parent == null && go.hideFlags != HideFlags.None) continue;
                b.Append(Path(go.transform));
                Text text = go.GetComponent<Text>();
                // Newlines are escaped so each object stays on a single line of output.
                if (text != null) b.Append(" text=\"" + text.text.Replace("\n", "\\n") + "\"");
                TextMesh mesh = go.GetComponent<TextMesh>();
                if (mesh != null) b.Append(" text=\"" + mesh.text + "\"");
                MeshFilter filter = go.GetComponent<MeshFilter>();
                if (filter != null && filter.mesh != null) b.Append(" mesh=" + filter.mesh.name);
                InputField field = go.GetComponent<InputField>();
                if (field != null) b.Append(" input=\"" + field.text + "\"");
                Toggle toggle = go.GetComponent<Toggle>();
                if (toggle != null) b.Append(" toggle=" + (toggle.isOn ? "on" : "off"));
                Image image = go.GetComponent<Image>();
                if (image != null && image.sprite != null) b.Append(" sprite=" + image.sprite.name);
                Button button = go.GetComponent<Button>();
                if (button != null) b.Append(button.interactable ? " [button]" : " [button, disabled]");
                b.Append('\n');
            }
            return b.ToString();
        }
    }
}

// The example that plays the Unity player's part: the scenes the game loads, built from Scenes.txt.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Scenes.txt: one line a root object, "Scene/Root: tokens" with the tokens of the prefab table;
    /// the roots of scene "*" are in every scene.
    /// </summary>
    public static class SceneTable
    {
        public static readonly string File = Path.Combine(AppContext.BaseDirectory, "Scenes.txt");

        /// <summary>Registers the loader with the engine stand-in.</summary>
        public static void Register()
        {
            // The game's scripts are found by name among the loaded assemblies.
            AppDomain.CurrentDomain.Load(typeof(Boot).Assembly.GetName());
            Dictionary<string, string[]> table = PrefabFactory.ReadTable(File);
            SceneManager.loader = scene =>
            {
                foreach (KeyValuePair<string, string[]> line in table)
                {
                    string[] key = line.Key.Split('/');
                    if (key[0] == "*" || key[0] == scene) PrefabFactory.Build(key[1], line.Value, false);
                }
            };
        }
    }
}

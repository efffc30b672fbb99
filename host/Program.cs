using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

namespace NORLAVEX.Host
{
    /// <summary>
    /// Starts the game and reads input lines from stdin (click NAME, type NAME TEXT, drag NAME DX DY,
    /// key KEYCODE, load SCENE, wait SECONDS, screen, quit). PlayerPrefs are kept in the file NORLAVEX_PREFS names,
    /// by default ~/.norlavex/prefs.txt, so a restart keeps the stored account; the app's files go beside it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var prefs = Environment.GetEnvironmentVariable("NORLAVEX_PREFS") ??
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".norlavex", "prefs.txt");
            Application.persistentDataPath = Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs))).FullName;
            if (File.Exists(prefs))
            {
                Player.LoadPrefs(prefs);
            }

            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = System.Console.ReadLine()) != null)
                {
                    lines.Add(line);
                }

                lines.CompleteAdding();
            }) {IsBackground = true}.Start();

            var interrupted = false;
            System.Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                interrupted = true;
            };

            Game.Start(args.Length > 0 ? args[0] : "Preloader");
            while (!Player.QuitRequested && !interrupted)
            {
                // A command or a frame that throws is logged and the game goes on, as in Unity.
                try
                {
                    string line;
                    if (lines.TryTake(out line))
                    {
                        if (line.Trim() == "quit")
                        {
                            break;
                        }

                        var output = Game.Execute(line);
                        if (output.Length > 0)
                        {
                            System.Console.WriteLine(output.TrimEnd());
                        }
                    }
                    else if (lines.IsCompleted)
                    {
                        break;
                    }

                    Game.Frame();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            Player.ApplicationQuit();
            Player.SavePrefs(prefs);
            return 0;
        }
    }
}

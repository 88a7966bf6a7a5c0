using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using StandIn.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the README starts it: the stand-in server (here in-process, on free ports) and the
// player program fed typed lines. The player reads its assets from a copy of src/Resources whose
// settings file points at this server; its PlayerPrefs live in a folder of this run.
public sealed class GameRun : IDisposable
{
    public readonly StandInServer Server;
    public readonly StringBuilder ServerLog = new StringBuilder();
    readonly string root = Path.Combine(Path.GetTempPath(), "gamerun-" + Guid.NewGuid().ToString("N"));

    public GameRun()
    {
        Server = new StandInServer(0);
        Server.Output = line => { lock (ServerLog) ServerLog.AppendLine(line); };
        Server.Start();
        string source = UnityEngine.EngineHost.ResourcesPath;
        string resources = Path.Combine(root, "Resources");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(resources, file.Substring(source.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        string cfg = File.ReadAllText(Path.Combine(source, "globalcfg.xml"));
        File.WriteAllText(Path.Combine(resources, "globalcfg.xml"), cfg.Replace("<serverport>9900<", "<serverport>" + Server.HttpPort + "<"));
    }

    // Starts the player, types the lines (then quit) and returns all it printed. A line `@stop` stops
    // the server and `@<command>` types a command on it, once the player has run the lines before.
    public string Play(params string[] lines)
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe") + "\"")
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.EnvironmentVariables["UNITY_RESOURCES"] = Path.Combine(root, "Resources");
        start.EnvironmentVariables["UNITY_PERSISTENT_DATA"] = Path.Combine(root, "prefs");
        StringBuilder output = new StringBuilder();
        int echoed = 0;
        using (Process player = Process.Start(start))
        {
            player.OutputDataReceived += (s, e) => { lock (output) { output.AppendLine(e.Data); if (e.Data != null && e.Data.StartsWith("> ")) echoed++; } };
            player.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            player.BeginOutputReadLine();
            player.BeginErrorReadLine();
            int typed = 0;
            float lastWait = 0;
            foreach (string line in lines.Concat(new[] { "quit" }))
            {
                if (line.StartsWith("@"))
                {
                    Stopwatch clock = Stopwatch.StartNew();
                    while (echoed < typed && clock.Elapsed.TotalSeconds < 60)
                    {
                        Thread.Sleep(20);
                    }
                    Thread.Sleep((int)(lastWait * 1000) + 200);
                    if (line == "@stop")
                    {
                        Server.Stop();
                    }
                    else
                    {
                        Server.Command(line.Substring(1));
                    }
                    continue;
                }
                player.StandardInput.WriteLine(line);
                typed++;
                lastWait = line.StartsWith("wait ") ? float.Parse(line.Substring(5), CultureInfo.InvariantCulture) : 0;
            }
            if (!player.WaitForExit(120000))
            {
                player.Kill();
            }
            player.WaitForExit();
        }
        return output.ToString();
    }

    // The UI lines of a run's `dump` number which (counted from the end when negative: -1 is the last).
    public static string[] Dumped(string output, int which = -1)
    {
        string[] dumps = output.Split(new[] { "> dump" }, StringSplitOptions.None).Skip(1)
            .Select(d => d.Substring(0, Math.Max(0, d.IndexOf("\n--", StringComparison.Ordinal)))).ToArray();
        int index = which < 0 ? dumps.Length + which : which;
        Assert.True(index >= 0 && index < dumps.Length, "no dump " + which + " in the player's output:\n" + output.Substring(Math.Max(0, output.Length - 3000)));
        string dump = dumps[index];
        return dump.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("UI Root")).ToArray();
    }

    public void Dispose()
    {
        Server.Stop();
        try { Directory.Delete(root, true); } catch (IOException) { }
    }
}

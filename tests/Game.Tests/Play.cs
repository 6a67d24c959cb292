using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game from its start as the player does, against the server stand-in with the default replies
// overlaid by the test's own (null: no reply), and captures what the player prints.
public sealed class Play : IDisposable
{
    readonly string _folder = Directory.CreateTempSubdirectory("game-test-").FullName;
    readonly StringWriter _out = new StringWriter();
    readonly TextWriter _console = Console.Out;

    public Play(Dictionary<string, string> replies = null, string server = null)
    {
        string repliesFolder = Path.Combine(_folder, "replies");
        Directory.CreateDirectory(repliesFolder);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "stubs", "GameServer", "replies")))
            File.Copy(file, Path.Combine(repliesFolder, Path.GetFileName(file)));
        foreach (var reply in replies ?? new Dictionary<string, string>())
        {
            string file = Path.Combine(repliesFolder, reply.Key + ".json");
            if (reply.Value == null) File.Delete(file);   // the server fails it
            else File.WriteAllText(file, reply.Value);
        }
        Console.SetOut(_out);
        Engine.PlayerPrefsPath = Path.Combine(_folder, "prefs.txt");
        UnityEngine.Random.InitState(1);   // the same rolls every run
        Player.Start(server, repliesFolder);
    }

    // Runs the commands, one a line; returns what was printed while they ran.
    public string Run(params string[] commands)
    {
        int start = _out.GetStringBuilder().Length;
        foreach (string command in commands) Player.Execute(command);
        return _out.ToString().Substring(start);
    }

    // From the start through the title door to the home screen, the notices' back button included.
    public string Home() => Run("wait 8", "wait 3", "tap EnterMainHome", "wait 5", "tap ClickBackBtn", "wait 5");

    public string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public static GameObject Object(string name) => Engine.Objects.FirstOrDefault(o => o != null && o.name == name);

    public static string Label(string name) => Object(name).GetComponent<UILabel>().text;

    public static bool Shown(string name) => Object(name).activeInHierarchy;

    public void Dispose()
    {
        Player.Stop();
        Console.SetOut(_console);
        Directory.Delete(_folder, true);
    }
}

// Stand-in for the engine's player program: the start. It starts the game-server stand-in on 127.0.0.1 (or
// uses --server URL), loads the first scene and runs frames, and takes a person's commands, one a line, from
// standard input or --script FILE: tap, type, touch, key, wait, show, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    public const string FirstScene = "00_NewGameIntro";
    static GameServer _server;

    public static int Main(string[] args)
    {
        string server = null, script = null, replies = Path.Combine(AppContext.BaseDirectory, "stubs", "GameServer", "replies");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--server": server = args[i + 1]; break;
                case "--script": script = args[i + 1]; break;
                case "--replies": replies = args[i + 1]; break;
                case "--account": GooglePlayConnection.AccountId = args[i + 1]; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        Start(server, replies);
        TextReader input = script != null ? new StreamReader(script) : Console.In;
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (script != null) Console.WriteLine("> " + line);
            Execute(line);
        }
        Stop();
        return 0;
    }

    // Starts the server stand-in (unless a server address is given) and loads the first scene.
    public static void Start(string serverUrl, string repliesFolder)
    {
        Stop();
        Engine.Reset();
        SceneTable.Install();
        if (serverUrl == null)
        {
            _server = new GameServer(repliesFolder);
            serverUrl = _server.Url;
        }
        GMNewIntro.HTTP_IP_VerCheck = serverUrl.EndsWith("/") ? serverUrl : serverUrl + "/";
        SceneManager.LoadSceneAsync(FirstScene);
        Engine.Frame();
    }

    public static void Stop()
    {
        _server?.Dispose();
        _server = null;
    }

    // Runs one command; returns what it printed besides the game's own output.
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            switch (words[0])
            {
                case "tap": Tap(words.Skip(1).ToArray()); Engine.Frame(); break;
                case "type": Type(words[1], words.Length > 2 ? words[2] : ""); Engine.Frame(); break;
                case "touch": Engine.Touch(Named(words[1]) ?? throw new ArgumentException("no object " + words[1])); Engine.Frame(); break;
                case "key": Key(words[1]); break;
                case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "show": Console.Write(Show()); break;
                case "quit": Engine.QuitRequested = true; break;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine(e.Message);
        }
    }

    static IEnumerable<GameObject> Live() => Engine.Objects.Where(o => o != null && o.activeInHierarchy);

    // A name, or a path ("TabContents[1]/Friend000") where several objects share the name.
    static GameObject Named(string name) => name.Contains('/') ? GameObject.Find(name) : Live().FirstOrDefault(o => o.name == name);

    // tap METHOD [NAME]: the method on the scripts of the open scene; tap NAME METHOD: on one object's scripts.
    static void Tap(string[] words)
    {
        if (words.Length == 0) throw new ArgumentException("tap what?");
        string[] rest = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
        var scripts = Live().SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s != null && s.enabled);
        if (Find(scripts, words[0], rest.Length, out var target)) { Call(target.Item1, target.Item2, rest); return; }
        GameObject owner = Named(words[0]);
        if (owner != null && rest.Length > 0)
        {
            var own = owner.GetComponentsInChildren<MonoBehaviour>().Where(s => s != null);
            if (Find(own, rest[0], rest.Length - 1, out target, BindingFlags.NonPublic)) { Call(target.Item1, target.Item2, rest.Skip(1).ToArray()); return; }
        }
        throw new ArgumentException("nothing to tap: " + string.Join(" ", words));
    }

    // A row's button (tap NAME METHOD) gets NGUI's message, which reaches a private OnClick too.
    static bool Find(IEnumerable<MonoBehaviour> scripts, string method, int args, out (MonoBehaviour, MethodInfo) found, BindingFlags more = 0)
    {
        foreach (MonoBehaviour script in scripts)
        {
            MethodInfo info = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | more)
                .Where(m => m.Name == method && m.GetParameters().Length <= args)
                .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            if (info != null) { found = (script, info); return true; }
        }
        found = default;
        return false;
    }

    static void Call(MonoBehaviour script, MethodInfo method, string[] args)
    {
        ParameterInfo[] parameters = method.GetParameters();
        var values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            values[i] = type == typeof(GameObject) ? Named(args[i]) ?? Engine.CreateAsset(args[i])
                : type == typeof(string) ? args[i] : Convert.ChangeType(args[i], type);
        }
        object result = method.Invoke(script, values);
        if (result is IEnumerator routine) script.StartCoroutine(routine);
    }

    // type NAME TEXT: into the input label called NAME (the game reads its inputs' labels).
    static void Type(string name, string text)
    {
        GameObject field = Named(name) ?? throw new ArgumentException("no object " + name);
        (field.GetComponent<UILabel>() ?? throw new ArgumentException(name + " takes no text")).text = text;
    }

    static void Key(string key)
    {
        switch (key)
        {
            case "escape": Engine.PressKey(KeyCode.Escape); Engine.Frame(); break;
            case "left": Engine.SetAxis("Horizontal", -1f); break;
            case "right": Engine.SetAxis("Horizontal", 1f); break;
            case "none": Engine.SetAxis("Horizontal", 0f); break;
            default: throw new ArgumentException("unknown key " + key);
        }
    }

    // The open scene: its active objects with their labels' text and sprites' names.
    public static string Show()
    {
        var text = new System.Text.StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject root in Live().Where(o => o.transform.parent == null && !o.dontDestroy)) Show(root.transform, 1, text);
        return text.ToString();
    }

    static void Show(Transform node, int depth, System.Text.StringBuilder text)
    {
        if (!node.gameObject.activeSelf) return;
        text.Append(' ', depth * 2).Append(node.name);
        UILabel label = node.GetComponent<UILabel>();
        if (label != null) text.Append(" \"").Append(label.text?.Replace("\n", "\\n")).Append('"');
        UISprite sprite = node.GetComponent<UISprite>();
        if (sprite != null) text.Append(" [").Append(sprite.spriteName).Append(']');
        text.Append('\n');
        for (int i = 0; i < node.childCount; i++) Show(node.GetChild(i), depth + 1, text);
    }
}

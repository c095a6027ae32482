// The program's start: it does the Unity player's part and no more. It starts the game-server
// stand-in (unless GAME_SERVER_URL names a server), builds what the first scene holds (a GameStart
// whose stateManager is a UIStateManager), or with "demo NAME" an object holding the component NAME,
// runs the player loop in real time, and reads typed lines that stand in for the touch screen:
// tap NAME, type NAME TEXT, back, wait SECONDS, screen, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
        {
            int port = GameServer.Server.Start(0);
            System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
        }

        if (args.Length > 1 && args[0] == "demo") { if (Scene.Demo(args[1]) == null) return 2; }
        else Scene.Build();

        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0;
        while (!Application.isQuitting)
        {
            long frameStart = clock.ElapsedMilliseconds;
            if (clock.Elapsed.TotalSeconds >= waitUntil)
            {
                string line;
                if (lines.TryTake(out line))
                    waitUntil = clock.Elapsed.TotalSeconds + Scene.Command(line);
                else if (lines.IsCompleted)
                    Application.Quit();
            }
            PlayerLoop.Frame(FrameTime);
            int rest = (int)(FrameTime * 1000) - (int)(clock.ElapsedMilliseconds - frameStart);
            if (rest > 0) Thread.Sleep(rest);
        }
        return 0;
    }
}

/// <summary>What the first scene holds (the UI root with the intro panel, the state manager, the
/// GameStart), and the typed lines that stand in for the touch screen.</summary>
public static class Scene
{
    public static GameStart Build()
    {
        GameObject root = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(LANVAREX.NGUIResourcesPath.NGUIPath + "UIRoot"));
        root.name = "UIRoot";
        GameObject intro = NGUITools.AddChild(root.transform.Find("UICamera").gameObject, Resources.Load(LANVAREX.NGUIResourcesPath.NGUIPublicPanelPath + "UIIntroPanel") as GameObject);
        intro.name = "UIIntroPanel";
        UIStateManager stateManager = new GameObject("UIStateManager").AddComponent<UIStateManager>();
        GameStart gameStart = new GameObject("GameStart").AddComponent<GameStart>();
        gameStart.stateManager = stateManager;
        return gameStart;
    }

    /// <summary>A plug-in demo's object: the component NAME, its object fields filled as a placeholder prefab's are.</summary>
    public static GameObject Demo(string name)
    {
        GameObject demo = (GameObject)UnityEngine.Object.Instantiate(PlaceholderPrefab.Build(new[] { name + ": " + name }, name));
        demo.name = name;
        if (demo.GetComponents<MonoBehaviour>().Length > 0) return demo;
        Console.WriteLine("no component " + name);
        return null;
    }

    /// <summary>Runs one typed line; answers the seconds to wait before the next.</summary>
    public static float Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return 0f;
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "tap":
                string tapped = words.Length > 1 ? line.Trim().Substring(3).Trim() : null;
                if (tapped != null && GUI.Drew("button", tapped)) { GUI.Press(tapped); break; }
                GameObject target = Active(tapped);
                if (target != null) UICamera.Tap(target);
                break;
            case "type":
                if (words.Length > 1 && GUI.Drew("label", words[1])) { GUI.Fill(words[1], words.Length > 2 ? words[2] : string.Empty); break; }
                GameObject field = Active(words.Length > 1 ? words[1] : null);
                UIInput input = field != null ? field.GetComponent<UIInput>() : null;
                UISlider slider = field != null ? field.GetComponent<UISlider>() : null;
                float position;
                if (input != null)
                {
                    input.value = words.Length > 2 ? words[2] : string.Empty;
                    input.Submit();
                }
                else if (slider != null && words.Length > 2 && float.TryParse(words[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out position))
                    slider.value = position;
                else if (field != null) Console.WriteLine("no UIInput or UISlider on " + words[1]);
                break;
            case "back":
                Input.PressKey(KeyCode.Escape);
                break;
            case "wait":
                float seconds;
                if (words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) return seconds;
                break;
            case "screen":
                Console.Write(Screen());
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown line: " + line);
                break;
        }
        PlayerLoop.ApplyDestroys();
        return 0f;
    }

    static GameObject Active(string name)
    {
        GameObject found = name != null ? GameObject.Find(name) : null;
        int hash = name != null ? name.LastIndexOf('#') : -1, n;
        GameObject root = GameObject.Find("UIRoot");
        // "NAME#N": the N-th active object of that name or path under the UI root, in the order that screen prints them.
        if (found == null && hash > 0 && int.TryParse(name.Substring(hash + 1), out n) && root != null)
            found = root.GetComponentsInChildren<Transform>().Select(t => t.gameObject)
                .Where(g => g.activeInHierarchy && Ends(g.transform, name.Substring(0, hash).Split('/'))).ElementAtOrDefault(n - 1);
        if (found == null) Console.WriteLine("no active object " + name);
        return found;
    }

    static bool Ends(Transform t, string[] parts)
    {
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != parts[i]) return false;
        return true;
    }

    /// <summary>The active objects under the UI root, with their labels' text, sprites' names and sliders' values; then what OnGUI drew.</summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder();
        GameObject root = GameObject.Find("UIRoot");
        if (root != null) Describe(root.transform, 0, text);
        if (GUI.drawn.Count > 0) text.Append("OnGUI\n");
        foreach (KeyValuePair<string, string> d in GUI.drawn) text.Append("  ").Append(d.Key).Append(" \"").Append(d.Value).Append("\"\n");
        return text.ToString();
    }

    static void Describe(Transform node, int depth, StringBuilder text)
    {
        if (!node.gameObject.activeSelf) return;
        text.Append(' ', depth * 2).Append(node.name);
        UILabel label = node.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text)) text.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = node.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(" [").Append(sprite.spriteName).Append(']');
        UISlider slider = node.GetComponent<UISlider>();
        if (slider != null) text.Append(" (").Append(slider.value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)).Append(')');
        text.Append('\n');
        foreach (Transform child in node) Describe(child, depth + 1, text);
    }
}

// Stand-in for the engine's player (not the engine): puts the start component into an empty scene,
// pumps frames in real time and reads one command a line from standard input:
//   tap X Y | drag X1 Y1 X2 Y2 | key NAME | type TEXT | wait S | show | screen NAME | quit
// (screen NAME opens a screen, or under MenuManager a menu, standing in for the absent match code)
// Arguments: [START] [WIDTHxHEIGHT]; START is Root (default) or MenuManager.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Player
{
    const float FrameTime = 1f / 30f;
    static readonly Stopwatch s_clock = Stopwatch.StartNew();
    static double s_lastFrame;
    static Component s_start;

    static int Main(string[] args)
    {
        string start = args.FirstOrDefault(a => !a.Contains('x')) ?? "Root";
        string size = args.FirstOrDefault(a => a.Contains('x'));
        if (size != null)
        {
            Screen.width = int.Parse(size.Split('x')[0]);
            Screen.height = int.Parse(size.Split('x')[1]);
        }
        Type startType = typeof(Root).Assembly.GetType(start);
        if (startType == null)
        {
            Console.Error.WriteLine("No start component named " + start);
            return 1;
        }

        BlockingCollection<string> commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        s_start = new GameObject(start).AddComponent(startType);
        while (!Application.quitRequested && !commands.IsCompleted)
        {
            string command;
            Frame();
            if (commands.TryTake(out command))
                Run(command.Trim());
        }
        Engine.Quit();
        return 0;
    }

    static void Frame()
    {
        double wait = s_lastFrame + FrameTime - s_clock.Elapsed.TotalSeconds;
        if (wait > 0)
            Thread.Sleep(TimeSpan.FromSeconds(wait));
        double now = s_clock.Elapsed.TotalSeconds;
        Engine.Step((float)Math.Min(now - s_lastFrame, 0.1));
        s_lastFrame = now;
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string rest = command.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "tap":
                Engine.Touch(new Vector2(F(words[1]), F(words[2])), true);
                Frame();
                Engine.Touch(new Vector2(F(words[1]), F(words[2])), false);
                Frame();
                break;
            case "drag":
                Vector2 from = new Vector2(F(words[1]), F(words[2])), to = new Vector2(F(words[3]), F(words[4]));
                for (int i = 0; i <= 10; i++)
                {
                    Engine.Touch(from + new Vector2((to.x - from.x) * i / 10f, (to.y - from.y) * i / 10f), true);
                    Frame();
                }
                Engine.Touch(to, false);
                Frame();
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(rest, true);
                Engine.Key(key, true);
                Frame();
                Engine.Key(key, false);
                Frame();
                break;
            case "type":
                Engine.Type(rest);
                break;
            case "wait":
                double until = s_clock.Elapsed.TotalSeconds + F(rest);
                while (s_clock.Elapsed.TotalSeconds < until && !Application.quitRequested)
                    Frame();
                break;
            case "show":
                Show();
                break;
            case "screen":
                if (s_start is MenuManager)
                    ((MenuManager)s_start).ChangeState(rest);
                else
                    RootControl.changeScreen(rest);
                break;
            case "quit":
                Application.quitRequested = true;
                break;
            default:
                Console.WriteLine("Unknown command: " + command);
                break;
        }
    }

    static void Show()
    {
        foreach (GameObject o in Engine.Scene.Where(o => o.activeInHierarchy).ToList())
        {
            string name = o.name == "MainTexture" ? o.transform.parent.name : o.name;
            GUITexture texture = o.GetComponent<GUITexture>();
            if (texture != null && texture.enabled)
                Console.WriteLine("texture {0} [{1}] {2}", name, texture.texture ? texture.texture.name : "none", texture.GetScreenRect());
            GUIText text = o.GetComponent<GUIText>();
            if (text != null && text.enabled)
                Console.WriteLine("text {0}: {1} at {2}", o.name, text.text, text.GetScreenPosition());
        }
        foreach (string record in GUI.records)
            Console.WriteLine("gui " + record);
    }
}

using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and fresh PlayerPrefs, and drives the frame loop. Tracking
/// is started once for the process, as the game does, and its object is kept between tests.
/// </summary>
public abstract class Scene
{
    static readonly string s_prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
    static WebApplication s_server;

    /// <summary>What the game logged during the test.</summary>
    protected readonly StringWriter m_log = new StringWriter();

    static Scene()
    {
        File.Delete(s_prefs);
        PlayerPrefs.FilePath = s_prefs;
        BIInterface.Init();
    }

    protected Scene()
    {
        System.Console.SetOut(m_log);
        ClearScene();
        Time.timeScale = 1f;
        File.Delete(s_prefs);
        PlayerPrefs.FilePath = s_prefs;
    }

    static void ClearScene()
    {
        Engine.Clear(o => o.name == "BIMAnager");
    }

    /// <summary>As at the next run: an empty scene, and PlayerPrefs read back from their file.</summary>
    protected static void Restart()
    {
        ClearScene();
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
    }

    /// <summary>Nothing answers the game's HTTP.</summary>
    protected static void ServerStopped()
    {
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
    }

    /// <summary>The server stand-in on a free port; the game's HTTP goes through it as its proxy.</summary>
    protected static string Server()
    {
        if (s_server == null)
        {
            s_server = GameServer.Create("http://127.0.0.1:0");
            s_server.StartAsync().Wait();
        }
        HttpClient.DefaultProxy = new WebProxy(s_server.Urls.First());
        return s_server.Urls.First();
    }

    /// <summary>The application is in this state; Root itself does not start (tracking already has).</summary>
    protected static void InState(Root.ApplicationState state)
    {
        Root.instance = new GameObject("Root").AddComponent<Root>();
        Root.instance.enabled = false;
        Root.instance.appState = state;
    }

    /// <summary>Opens a screen as the game does and lets it start.</summary>
    protected static void Open(string screen)
    {
        RootControl.changeScreen(screen);
        Frames(2);
    }

    protected static void Frames(int count = 1, float deltaTime = 1f / 30f)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(deltaTime);
    }

    /// <summary>Frames until the condition holds, for at most five seconds of real time. Frames keep
    /// the pace of real time, so the game's request timeouts do too.</summary>
    protected static void FramesUntil(System.Func<bool> condition)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition() && clock.Elapsed.TotalSeconds < 5)
        {
            Frames();
            System.Threading.Thread.Sleep(33);
        }
    }

    protected static GameObject Find(string name)
    {
        return Engine.Scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    protected static void Key(KeyCode key)
    {
        Engine.Key(key, true);
        Frames();
        Engine.Key(key, false);
        Frames(2);
    }

    /// <summary>Press and release at the centre of the named element.</summary>
    protected static void Tap(string name)
    {
        Vector2 at = Find(name).GetComponent<GUITexture>().GetScreenRect().center;
        Engine.Touch(at, true);
        Frames();
        Engine.Touch(at, false);
        Frames(2);
    }
}

using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and fresh PlayerPrefs, and drives the frame loop.
/// </summary>
public abstract class Scene
{
    /// <summary>What the game logged during the test.</summary>
    protected readonly StringWriter m_log = new StringWriter();

    protected Scene()
    {
        System.Console.SetOut(m_log);
        Engine.Clear();
        Time.timeScale = 1f;
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.json");
        File.Delete(prefs);
        PlayerPrefs.FilePath = prefs;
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

    protected static GameObject Find(string name)
    {
        return Engine.Scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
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

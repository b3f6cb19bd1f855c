using UnityEngine;
using Xunit;

public class RootTests : Scene
{
    // Root may start once a process: BIInterface.Init fills its tables once.
    [Fact]
    public void RootOpensTheMainMenuAndKeepsItForAScreenNotInTheBuild()
    {
        new GameObject("Root").AddComponent<Root>();
        Frames(2);
        Assert.NotNull(Find("MenuInicioNew"));
        Assert.NotNull(Find("AdBanner"));

        RootControl.changeScreen("MenuRecordsNew");
        Frames();
        Assert.NotNull(Find("MenuInicioNew"));

        Engine.Key(KeyCode.Escape, true);
        Frames();
        Engine.Key(KeyCode.Escape, false);
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
    }
}

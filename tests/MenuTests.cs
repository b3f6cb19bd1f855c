/*
 * Drives MenuManager through presses on its picture buttons. Each button is an object named "GUI_"
 * plus its label with a MainTexture child, and a press touches that picture's centre. The tests
 * check menu changes, leaving a match, the sound toggle and its picture, the credits roll and drag
 * with their end point, and the picture chosen for the language. Start gives the manager two
 * frames before any state change or press.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    static MenuManager Start()
    {
        MenuManager manager = new GameObject("MenuManager").AddComponent<MenuManager>();
        Frames(2);
        return manager;
    }

    static GUITexture Picture(string button) { return Find("GUI_" + button).transform.Find("MainTexture").GetComponent<GUITexture>(); }

    static void Press(string button)
    {
        Vector2 at = Picture(button).GetScreenRect().center;
        Engine.Touch(at, true);
        Frames();
        Engine.Touch(at, false);
        // Two frames after the release let the menu act on it and draw the new state.
        Frames(2);
    }

    [Fact]
    public void ButtonNamesMoveBetweenMenus()
    {
        Start();
        Assert.NotNull(Find("MenuInicio"));
        Press("DUDES");
        Assert.NotNull(Find("MenuInicio"));
        // A name with no menu logs a line and leaves the current menu on screen.
        Assert.Contains("Menu not in this build for: DUDES", m_log.ToString());
        Press("JUGAR");
        Assert.NotNull(Find("MenuEligeModo"));
        Press("ATRAS");
        Assert.NotNull(Find("MenuInicio"));
    }

    [Fact]
    public void ExitEndsTheMatchAndGoesToTheMainMenu()
    {
        // The app is put in the in-game state without running Root, so that EXIT has a match to
        // end.
        InState(Root.ApplicationState.MenusInGame);
        Start().ChangeState("MenuConfirmarSalir");
        Frames();
        Press("EXIT");
        Assert.Equal(Root.ApplicationState.Menus, Root.instance.appState);
        Assert.NotNull(Find("MenuInicio"));
    }

    [Fact]
    public void SilenceFlipsTheSoundAndItsPictureOnEachTap()
    {
        Start();
        Assert.Equal("btnVolumenOn", Picture("SILENCIO").texture.name);
        Press("SILENCIO");
        Assert.False(SoundManager.GetSoundState() || SoundManager.GetFxState());
        Assert.Equal("btnVolumenOff", Picture("SILENCIO").texture.name);
        Press("SILENCIO");
        Assert.True(SoundManager.GetSoundState() && SoundManager.GetFxState());
        Assert.Equal("btnVolumenOn", Picture("SILENCIO").texture.name);
    }

    [Fact]
    public void CreditsRollUpCanBeDraggedAndStopAtTheEnd()
    {
        Start().ChangeState("MenuCreditos");
        Frames();
        GUIText first = Find("SOUL HEAD COACHS").transform.Find("text").GetComponent<GUIText>();
        float start = first.pixelOffset.y;
        Frames(30);
        float rolled = first.pixelOffset.y;
        Assert.True(rolled > start);

        // Eleven touch frames, from y 100 to 400 in steps of 30. Together they must drag the text
        // up by more than 200 pixels on top of the roll.
        for (int y = 100; y <= 400; y += 30)
        {
            Engine.Touch(new Vector2(320, y), true);
            Frames();
        }
        Engine.Touch(new Vector2(320, 400), false);
        Assert.True(first.pixelOffset.y - rolled > 200);

        // 3600 frames, or 120 s, are long enough for the last line to reach its stop.
        Frames(30 * 120);
        GUIText last = Find("Prineren Games SL").transform.Find("text").GetComponent<GUIText>();
        float end = last.pixelOffset.y;
        Frames(30);
        Assert.Equal(end, last.pixelOffset.y);
        // It must stop between 10% and 20% of the screen height and not move after that.
        Assert.InRange(end, Screen.height * 0.1f, Screen.height * 0.2f);
    }

    [Theory]
    [InlineData(SystemLanguage.English, "CreateYourTeamENG")]
    [InlineData(SystemLanguage.Spanish, "CreateYourTeamSPA")]
    public void CreateYourTeamShowsThePictureOfTheLanguageCentred(SystemLanguage language, string picture)
    {
        LocalizationManager.SetLanguage(language);
        Start().ChangeState("MenuCreateYourTeam");
        Frames();
        GUITexture team = Picture("CreateYourTeam");
        Assert.Equal(picture, team.texture.name);
        Assert.Equal(Screen.width / 2f, team.GetScreenRect().center.x);
        Assert.Equal(Screen.height / 2f, team.GetScreenRect().center.y);
    }
}

/*
 * Opens the "New" screens as the game does and drives them with taps and keys. The tests check the
 * buttons on the main menu, a mute that lasts across a restart, screens missing from the build,
 * and the choice of game mode. They also cover the options, languages and credits screens, where
 * Close follows Root's application state, and leaving a match. Screen names written to the log
 * stand for changes to screens missing from the build.
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Scene
{
    static string Texture(string name) { return Find(name).GetComponent<GUITexture>().texture.name; }
    static string Text(string name) { return Find(name).GetComponent<GUIText>().text; }

    [Fact]
    public void MainMenuHoldsItsButtons()
    {
        Open("MenuInicioNew");
        foreach (string button in new[] { "Web", "Opciones", "Silencio", "Jugar", "Dudes", "Ranking" })
            Assert.NotNull(Find(button).GetComponent<ButtonControl>());
    }

    [Fact]
    public void MuteFlipsTheSoundAndIsKeptAfterARestart()
    {
        Open("MenuInicioNew");
        Assert.Equal("btnVolumenOn", Texture("Silencio"));
        Tap("Silencio");
        Assert.False(SoundManager.GetSoundState() || SoundManager.GetFxState());
        Assert.Equal("btnVolumenOff", Texture("Silencio"));

        // Mute must come back from PlayerPrefs, since the scene is cleared and the prefs are read
        // from their file again.
        Restart();
        Open("MenuInicioNew");
        Assert.Equal("btnVolumenOff", Texture("Silencio"));
        Tap("Silencio");
        Assert.True(SoundManager.GetSoundState() && SoundManager.GetFxState());
        Assert.Equal("btnVolumenOn", Texture("Silencio"));
    }

    [Fact]
    public void ScreensNotInTheBuildLeaveTheMenuAsItIs()
    {
        Open("MenuInicioNew");
        Tap("Dudes");
        Tap("Ranking");
        Assert.NotNull(Find("MenuInicioNew"));
        // Both screens are missing from the build; their names are logged and the main menu stays.
        Assert.Contains("MenuMostrarJugadoresNew", m_log.ToString());
        Assert.Contains("MenuRecordsNew", m_log.ToString());
    }

    [Fact]
    public void ModeScreenSetsTheModeAndGoesOn()
    {
        Open("MenuInicioNew");
        Tap("Jugar");
        Tap("Challenge");
        Assert.Equal(Game.GameMode.Challenge, Court.GetGameMode());
        Assert.Contains("MenuSeleccionJugadorNew", m_log.ToString());
        Tap("Survival");
        Assert.Equal(Game.GameMode.Survival, Court.GetGameMode());
        Tap("Atras");
        Assert.NotNull(Find("MenuInicioNew"));

        // Each Open starts the screen afresh, so Escape and Valbeza are tried from the mode screen
        // itself.
        Open("MenuEligeModoNew");
        Key(KeyCode.Escape);
        Assert.NotNull(Find("MenuInicioNew"));

        Open("MenuEligeModoNew");
        Tap("Valbeza");
        Assert.Equal(Game.GameMode.Valbeza, Court.GetGameMode());
        Assert.NotNull(Find("MenuLoginValbeza"));
    }

    [Fact]
    public void OptionsLeadToLanguagesCreditsAndBack()
    {
        Open("MenuInicioNew");
        Tap("Opciones");
        Tap("Creditos");
        Assert.NotNull(Find("MenuCreditosNew"));
        Tap("Atras");
        Tap("Idiomas");
        Assert.NotNull(Find("MenuIdiomasNew"));
        Open("MenuOpcionesNew");
        Tap("Atras");
        Assert.NotNull(Find("MenuInicioNew"));
    }

    [Fact]
    public void LanguageChoiceChangesTheTextsAndCloseFollowsTheApplicationState()
    {
        InState(Root.ApplicationState.Menus);
        Open("MenuIdiomasNew");
        Tap("Espanol");
        Assert.Equal("OPCIONES", Text("Title"));
        Tap("Idiomas");
        Tap("Ingles");
        Assert.Equal("OPTIONS", Text("Title"));

        // The same Back on the languages screen goes to the in-game options or the plain options,
        // depending on appState alone.
        Root.instance.appState = Root.ApplicationState.MenusInGame;
        Tap("Idiomas");
        Tap("Atras");
        Assert.Contains("MenuOpcionesInGameNew", m_log.ToString());
        Root.instance.appState = Root.ApplicationState.Menus;
        Tap("Atras");
        Assert.NotNull(Find("MenuOpcionesNew"));
    }

    [Fact]
    public void CreditsRollUpAndReturnToOptionsAfterTheLastLine()
    {
        Open("MenuCreditosNew");
        GUIText first = Find("MenuCreditosNew").transform.Find("Container").GetChild(0).GetComponent<GUIText>();
        float start = first.pixelOffset.y;
        // Ten frames of 1/240 s, about 0.04 s, already move the first line up.
        Frames(10, 1f / 240f);
        Assert.True(first.pixelOffset.y > start);
        // 900 frames at 1/30 s make 30 s, enough for the roll to end and go back to the options
        // screen.
        Frames(30 * 30);
        Assert.NotNull(Find("MenuOpcionesNew"));
    }

    [Fact]
    public void LeavingTheMatchRestoresTimeAndEndsIt()
    {
        InState(Root.ApplicationState.MenusInGame);
        Open("MenuConfirmaSalirNew");
        Tap("No");
        Assert.Contains("MenuOpcionesInGameNew", m_log.ToString());
        // Time is stopped as in a paused match, so the test can check that "Si" sets it back to 1.
        Time.timeScale = 0f;
        Tap("Si");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(Root.ApplicationState.Menus, Root.instance.appState);
        Assert.NotNull(Find("MenuInicioNew"));
    }
}

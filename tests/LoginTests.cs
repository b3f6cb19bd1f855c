using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LoginTests : Scene
{
    static string Text(string name) { return Find(name).GetComponent<GUIText>().text; }

    static void Login(string user, string password)
    {
        Tap("textBoxLogin");
        Engine.Type(user);
        Tap("textBoxPassword");
        Engine.Type(password);
        Frames();
        Tap("SENDBUTTON");
    }

    [Fact]
    public void AGoodLoginUnlocksThePlayersAndShowsTheCampaign()
    {
        Server();
        Open("MenuLoginValbeza");
        Login("jugador1", "canasta");
        // Seven stars for the seven letters of "canasta".
        Assert.Equal("*******", Text("textPassword"));
        FramesUntil(() => Find("PopUp") != null);
        Assert.Contains("Tunnel: CONNECT app.gamestudio.example:443", m_log.ToString());
        Assert.Equal("The summer league is open!", Text("PopUpText"));
        Assert.Equal(12, PlayerPrefs.GetInt("ValbezaUserServer"));
        Assert.Equal(new Dictionary<string, string> { { "Pepe", "1" }, { "Lucas", "0" } }, Court.UnlockedValbezaPlayers);

        Tap("PopUpOK");
        Assert.Contains("MenuSeleccionJugadorValbezaNew", m_log.ToString());
        Assert.False(GameConfig.CheckIfFirstLoginValbeza());
    }

    [Fact]
    public void WithNoCampaignTheLoginGoesStraightOn()
    {
        Server();
        Open("MenuLoginValbeza");
        Login("jugador2", "triple");
        FramesUntil(() => m_log.ToString().Contains("MenuSeleccionJugadorValbezaNew"));
        Assert.Contains("MenuSeleccionJugadorValbezaNew", m_log.ToString());
        Assert.Null(Find("PopUp"));
        Assert.Contains("CURRENT EVENTS", m_log.ToString());
    }

    [Fact]
    public void ARefusedLoginShowsTheServersError()
    {
        Server();
        Open("MenuLoginValbeza");
        Login("jugador1", "wrong");
        FramesUntil(() => Find("PopUp") != null);
        Assert.Equal("Wrong user or password", Text("PopUpText"));
        Tap("PopUpOK");
        Assert.Null(Find("PopUp"));
        Assert.DoesNotContain("MenuSeleccionJugadorValbezaNew", m_log.ToString());
    }

    [Fact]
    public void EmptyFieldsOrSpacesAreRefusedBeforeSending()
    {
        Open("MenuLoginValbeza");
        Tap("SENDBUTTON");
        // Text 159 covers an empty form, and a user with a space; both are caught before anything
        // is sent.
        Assert.Equal(LocalizationManager.GetTextById(159), Text("PopUpText"));
        Tap("PopUpOK");
        Login("jugador 1", "canasta");
        Assert.Equal(LocalizationManager.GetTextById(159), Text("PopUpText"));
    }

    [Fact]
    public void AServerThatDoesNotAnswerShowsTheServerError()
    {
        Open("MenuLoginValbeza");
        // The server is stopped only after the screen is open, so the screen starts as normal and
        // only the login request fails.
        ServerStopped();
        Login("jugador1", "canasta");
        FramesUntil(() => Find("PopUp") != null);
        Server();
        Assert.Equal(LocalizationManager.GetTextById(153), Text("PopUpText"));
    }

    [Fact]
    public void RememberMeKeepsUserAndPasswordForTheNextRun()
    {
        Server();
        Open("MenuLoginValbeza");
        Tap("textBoxPassword");
        Engine.Type("canasta");
        Frames();
        Tap("Atras");
        // Leaving without ticking the box stores no password.
        Assert.False(PlayerPrefs.HasKey("ValbezaPassword"));

        Open("MenuLoginValbeza");
        Tap("TickTextBox");
        Login("jugador1", "canasta");
        // Restart clears the scene and reads PlayerPrefs back from their file, as on the next run.
        Restart();
        Open("MenuLoginValbeza");
        Assert.Equal("jugador1", Text("textUser"));
        Assert.Equal("*******", Text("textPassword"));
        Assert.Equal("check_on", Find("TickTextBox").GetComponent<GUITexture>().texture.name);
    }

    [Fact]
    public void RegisterOpensItsPageAndBackGoesToTheModes()
    {
        Open("MenuLoginValbeza");
        Tap("RegistrateCaja");
        Assert.Contains("OpenURL: http://www.leaguespace.example/registro", m_log.ToString());
        Key(KeyCode.Escape);
        Assert.NotNull(Find("MenuEligeModoNew"));
    }
}

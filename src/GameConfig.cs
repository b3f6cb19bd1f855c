using UnityEngine;

/// <summary>
/// Settings kept in PlayerPrefs: the language (1 English, 0 Spanish) and whether the Valbeza
/// login has happened before.
/// </summary>
public static class GameConfig
{
    public const string LanguageKey = "Language";
    const string m_firstLoginValbezaKey = "FirstLoginValbeza";

    public static int GetLanguage()
    {
        return PlayerPrefs.GetInt(LanguageKey, 1);
    }

    // Devuelve si es el primer login en Valbeza y lo deja marcado.
    public static bool CheckIfFirstLoginValbeza()
    {
        if (PlayerPrefs.HasKey(m_firstLoginValbezaKey))
            return false;

        PlayerPrefs.SetInt(m_firstLoginValbezaKey, 1);
        PlayerPrefs.Save();
        return true;
    }
}

/// <summary>
/// Sound and effects switches, kept in PlayerPrefs (on by default). No audio device here: the
/// melody is logged.
/// </summary>
public static class SoundManager
{
    const string m_fxKey = "FxState";
    const string m_soundKey = "SoundState";

    public static bool GetFxState()
    {
        return PlayerPrefs.GetInt(m_fxKey, 1) == 1;
    }

    public static bool GetSoundState()
    {
        return PlayerPrefs.GetInt(m_soundKey, 1) == 1;
    }

    public static void SetFX(bool active)
    {
        PlayerPrefs.SetInt(m_fxKey, active ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void SetSound(bool active)
    {
        PlayerPrefs.SetInt(m_soundKey, active ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static void PlayMelody()
    {
        if (GetSoundState())
            Debug.Log("Melody playing");
    }

    public static void StopMelody()
    {
        Debug.Log("Melody stopped");
    }
}

public class Game
{
    public enum GameMode
    {
        Challenge = 1,
        Survival,
        Valbeza
    }
}

/// <summary>
/// The match's shared state that the menus set: the game mode and the unlocked Valbeza players.
/// </summary>
public static class Court
{
    static Game.GameMode m_gameMode = Game.GameMode.Survival;

    // Nombre del jugador y su estado, tal como llegan del login de Valbeza.
    public static System.Collections.Generic.Dictionary<string, string> UnlockedValbezaPlayers { get; private set; }

    public static void SetGameMode(Game.GameMode gameMode)
    {
        m_gameMode = gameMode;
    }

    public static Game.GameMode GetGameMode()
    {
        return m_gameMode;
    }

    public static void SetUnlockedValbezaPlayers(System.Collections.Generic.Dictionary<string, string> players)
    {
        UnlockedValbezaPlayers = players;
    }

    // Termina el partido desde el menu: la aplicacion vuelve a los menus.
    public static void EndMenuGame()
    {
        if (Root.instance)
            Root.instance.appState = Root.ApplicationState.Menus;
    }
}

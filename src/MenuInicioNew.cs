/*
 * Builds the main menu in Start and wires a delegate to each button. Options, play, the player
 * list and ranking switch screens by name through RootControl. The web button opens an external
 * page, and the mute button switches FX and music together. Update only watches the Android back
 * key, which quits the application.
 */
using UnityEngine;

public class MenuInicioNew : BaseScreen
{
    public MenuInicioNew()
    {
    }

    private void Start()
    {
        TextureLibrary.FreeTextures();

        // Background.
        addElement ("Background", "UI/Textures/BG/bg_mainMenuX", new Vector3(0.5f, 0.5f, -10), Anchor.center, null, true);


		// Jugador decorativo.
		addElement("Atras", "UI/Textures/Varios/playerIntro", new Vector3(0.5f, 0.57f, -8), Anchor.center, null, true);

		// Botones de web.
		GameObject web = addElement("Web", "UI/Textures/Botones/btnWeb", new Vector3(0.1f, 0.89f, -6), Anchor.center, null, false);
		// Opens the page in the system browser; the current screen stays as it is.
		web.AddComponent<ButtonControl>().OnEvent = delegate(object _param) 
		{ 
			Application.OpenURL("http://www.gamestudio.example/?utm_source=mobile&utm_medium=android&utm_campaign=bd3p");
		};

        // Botones de opciones.
        GameObject opciones = addElement("Opciones", "UI/Textures/Botones/btnOpciones", new Vector3(0.88f, 0.91f, -6), Anchor.center, null, false);
        opciones.AddComponent<ButtonControl>().OnEvent = delegate(object _param) { RootControl.changeScreen("MenuOpcionesNew"); };

        // Botones mute.
        GameObject mute = addElement("Silencio", "UI/Textures/Botones/btnVolumenOff", new Vector3(0.88f, 0.81f, -6), Anchor.center, null, false);
        // The toggle starts in its true state when either FX or music is on, so it shows off only
        // when both are off. The handler casts _param to bool: true turns both flags on and starts
        // the melody, and false turns both off and stops it.
        mute.AddComponent<TwoStatesButtonControl>().setStateTwo("UI/Textures/Botones/btnVolumenOn").setState(SoundManager.GetFxState() || SoundManager.GetSoundState()).OnEvent =
        delegate(object _param) 
        { 
            if ((bool)_param)
            {
                SoundManager.SetFX(true);
                SoundManager.SetSound(true);
                SoundManager.PlayMelody();
            }
            else
            {
                SoundManager.SetFX(false);
                SoundManager.SetSound(false);

                SoundManager.StopMelody();
            }
        };

        // Jugar.
        GameObject jugar = addElement("Jugar", "UI/Textures/Botones/btnPlay", new Vector3(0.19f, 0.23f, -6), Anchor.center, null, false);
        jugar.AddComponent<ShinniButtonControl>().OnEvent = delegate(object _param) 
        { 
            RootControl.changeScreen("MenuEligeModoNew"); 
        };

		// Dudes.
        GameObject dudes = addElement("Dudes", "UI/Textures/Botones/btnDudes", new Vector3(0.5f, 0.225f, -6), Anchor.center, null, false);
        dudes.AddComponent<ButtonControl>().OnEvent = delegate(object _param) 
        { 
            RootControl.changeScreen("MenuMostrarJugadoresNew"); 
        };

        // Ranking.
        GameObject ranking = addElement("Ranking", "UI/Textures/Botones/btnRanking", new Vector3(0.81f, 0.23f, -6), Anchor.center, null, false);
        ranking.AddComponent<ButtonControl>().OnEvent = delegate(object _param) 
        { 
            RootControl.changeScreen("MenuRecordsNew"); 
        };
    }

    private void Update()
    {
        // GetKey is true on every frame the key is held, but Quit is requested only on Android.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
            Application.Quit();
    }
}

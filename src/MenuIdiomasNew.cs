/*
 * Builds a language-choice screen with a background, logo, popup frame, a close button and two
 * buttons that set the language to English or Spanish. Each button handler then returns to one of
 * the two options screens, choosing by Root.instance.appState. Labels are read from
 * LocalizationManager by numeric id once, in Start, so they show the language that was active when
 * the screen was built.
 */
using UnityEngine;

public class MenuIdiomasNew : BaseScreen
{
    public MenuIdiomasNew()
    {
    }

    private void Start()
    {
        // Fixed to the main options screen, whereas the close button below chooses between the two
        // options screens.
        m_backButtonScreen = "MenuOpcionesNew";
        TextureLibrary.FreeTextures();

        // Background.
        addElement ("Background", "UI/Textures/BG/bgX", new Vector3(0.5f, 0.5f, -10), Anchor.center, null, true);

        addElement("Logo", "UI/Textures/Varios/logo", new Vector3(0.5f, 0.71f, -8), Anchor.center, null, false);
        addElement("Popup", "UI/Textures/Varios/pop-up", new Vector3(0.5f, 0.35f, -9), Anchor.center, null, false);

        GameObject atras = addElement ("Atras", "UI/Textures/Botones/btnCerrar", new Vector3 (0.8f, 0.52f, -8), Anchor.center, null, false);
        // Only MenusInGame leads to the in-game options screen; every other state, including
        // Menus, leads to the main options screen.
        atras.AddComponent<ButtonControl> ().OnEvent = delegate(object _param) {
            Debug.Log("----------------------> GAMESTATE: " + Root.instance.appState);
            if (Root.instance.appState == Root.ApplicationState.MenusInGame)
                RootControl.changeScreen ("MenuOpcionesInGameNew");
            else
                RootControl.changeScreen ("MenuOpcionesNew");
        };

        GameObject btnIngles = addElement ("Ingles", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.41f, -8), Anchor.center, null, false);
        btnIngles.AddComponent<ButtonControl> ().OnEvent = delegate(object _param) {
            LocalizationManager.SetLanguage(SystemLanguage.English);
            // The test here is on Menus: only that state returns to the main options screen, and
            // every other state goes to the in-game one.
            if (Root.instance.appState == Root.ApplicationState.Menus)
                RootControl.changeScreen("MenuOpcionesNew");
            else
                RootControl.changeScreen("MenuOpcionesInGameNew");
        };

        // The last argument parents the label to the button's transform, so its rect is given
        // relative to the button.
        addText("TextIngles", LocalizationManager.GetTextById(33), new Rect(0, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, btnIngles.transform);

        GameObject btnEspanol = addElement("Espanol", "UI/Textures/Botones/Btn_peqX", new Vector3(0.5f, 0.25f, -8), Anchor.center, null, false);
        btnEspanol.AddComponent<ButtonControl> ().OnEvent = delegate(object _param) {
            LocalizationManager.SetLanguage(SystemLanguage.Spanish);
            if (Root.instance.appState == Root.ApplicationState.Menus)
                RootControl.changeScreen("MenuOpcionesNew");
            else
                RootControl.changeScreen("MenuOpcionesInGameNew");
        };

        addText("TextEspanol", LocalizationManager.GetTextById(34), new Rect(0, 0.06f, 0.406f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, btnEspanol.transform);

        // The title has no parent and uses automatic font sizing, unlike the button labels.
        addText("Title", LocalizationManager.GetTextById(10), new Rect(0.5f, 0.935f, 0.52f, 0.0447f), TextAlignment.Center, true, null, TextElement.FontSize.Auto, null);
    }
}

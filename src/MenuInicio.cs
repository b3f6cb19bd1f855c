using UnityEngine;

public class MenuInicio : BaseMenu
{
    // Maximo de veces que mostramos el texto de Touch para continuar.
    private const int m_maxTouchPlay = 2;

    // Botones que se añaden en GTA_building
    private GameObject m_soundButtonObject;
    private TwoStatesImage m_soundButton;

    // Notificaciones en la pantalla de inicio.
    private NotificationManager m_notifManager;

    // Contador de veces que hemos mostrado el texto de play.
    private int m_touchToPlayCount;


	private Texture2D newTexture;

    public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
    {
        TextureLibrary.FreeTextures();

        // Creamos notificacion manager.
        m_touchToPlayCount = 0;
        GameObject notifObject = new GameObject();
        m_notifManager = notifObject.AddComponent<NotificationManager>().Init(base.gameObject);
        notifObject.name = "NotificationManager";
        notifObject.transform.parent = base.transform;

        // Init BaseMenu y cambiamos background despues porque el base cambia el nombre del menu.
        base.Init("UI/Textures/BG/bg_mainMenuX", touchManager, menuManager);
        base.gameObject.name = "MenuInicio";

        // Creamos jugador decorativo.
        AddDecorativeElement(new Vector2(93, 0), "LogoJugador", "UI/Textures/Varios/playerIntro", string.Empty, BaseMenu.DecorativeElements.Static, 0);

        // Creamos botones
        AddButtonOneImage(new Vector2(502, 27), "OPCIONES", "UI/Textures/Botones/btnOpciones");
        AddButtonOneImage(new Vector2(-5, 52), "WEB", "UI/Textures/Botones/btnWeb");
        AddButton(new Vector2(502, 120), "SILENCIO", "UI/Textures/Botones/btnVolumenOn", "UI/Textures/Botones/btnVolumenOff", Button.ButtonType.TwoStatesImage);
        AddButtonOneImageShinning(new Vector2(19, 627), "JUGAR", "UI/Textures/Botones/btnPlay");
        AddButtonOneImage(new Vector2(225, 639), "DUDES", "UI/Textures/Botones/btnDudes");
        AddButtonOneImage(new Vector2(425, 630), "RANKING", "UI/Textures/Botones/btnRanking");

        m_soundButton = base.gameObject.transform.Find("GUI_SILENCIO").GetComponent<TwoStatesImage>();
        if (SoundManager.GetFxState() || SoundManager.GetSoundState())
            m_soundButton.SetActive(false);
        else
            m_soundButton.SetActive(true);
    }

    private void Update()
    {
        string touchButton = CheckInput(m_input.GetCurrentPosition(), m_input.GetGestureType());

        UpdateNotifications();

        if (touchButton == "none")
            return;

        if (touchButton == "SILENCIO")
        {
            if (m_soundButton.IsButtonMainState())
            {
                SoundManager.SetFX(false);
                SoundManager.SetSound(false);

                SoundManager.StopMelody();
            }
            else
            {
                SoundManager.SetFX(true);
                SoundManager.SetSound(true);

                SoundManager.PlayMelody();
            }
            return;
        }

        if (touchButton == "WEB")
        {
        }

        m_menuManager.ChangeState(touchButton);
    }

    // Metodo que se encarga de actualizar las distintas notificaciones en el menu de inicio
    // aun por definir, los flash tipo touch para continuar a la derecha de la pantalla, banderas, ...
    private void UpdateNotifications()
    {
    }

    // Creamos las notificaciones.
    private void AddNotification()
    {
        m_touchToPlayCount++;
        m_notifManager.AddTextNotification(new Vector2(100, 400), new Vector2(400, 100), 0.8f, 0.8f, 0.1f, "PressToPlay", LocalizationManager.GetTextById(131), NotificationManager.NotificationType.TextMenu);
    }
}

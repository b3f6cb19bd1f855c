/*
 * Shows a login form with user and password boxes, a remember-me tick, a register link and a send
 * button. Sending posts the credentials to a web service and, on success, stores the returned
 * players and moves to player selection. Update mirrors text typed on the touch keyboard each
 * frame into m_realUser or m_realPassword, while the visible fields show at most the last 21
 * characters, with the password masked. The tick state, and the credentials when it is on, persist
 * in PlayerPrefs and prefill the form on the next Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;

public class MenuLoginValbeza : BaseScreen
{
    /// <summary>
    /// PlayerPrefs keys for the remembered user, password and tick state; the tick is stored as 1
    /// or 0.
    /// </summary>
    private const string m_userKey = "ValbezaUser";
    private const string m_passKey = "ValbezaPassword";
    private const string m_savedDataTickKey = "ValbezaSaveData";

    // Maximo de caracteres para el campo de text de la contraseña y el usuario.
    private const int m_maxTextLength = 21;

    /// <summary>
    /// Set by whichever text box was tapped last, and at most one is true. Both start false, so
    /// Update does not read m_keyboard until a box has been tapped.
    /// </summary>
    bool m_editingUser;
    bool m_editingPassword;
    GameObject m_userText;
    GameObject m_passwordText;
    TouchScreenKeyboard m_keyboard;
    GUIText m_userField;
    GUIText m_passField;
    GameObject m_playButton;

    bool m_isTickActive;

    Texture m_tickOnTexture;
    Texture m_tickOffTexture;
    GameObject m_tickGUITexture;

    /// <summary>
    /// Full typed values; the GUIText fields may show a truncated or masked copy, so these are the
    /// values that are validated, saved and sent.
    /// </summary>
    string m_realPassword = string.Empty;
    string m_realUser = string.Empty;


    // Use this for initialization
    void Start()
    {
        m_tickOffTexture = TextureLibrary.GetTexture("UI/Textures/Botones/check_off");
        m_tickOnTexture = TextureLibrary.GetTexture("UI/Textures/Botones/check_on");
        // Modo de retroseso para volver al anterior menu.
        m_backButtonScreen = "MenuEligeModoNew";

        // Background.
        addElement ("Background", "UI/Textures/BG/bgX", new Vector3 (0.5f, 0.5f, -10), Anchor.center, null, true);

        addText ("Title", "ESPACIO LIGA VALBEZA", new Rect (0.53f, 0.935f, 0.7f, 0.0447f), TextAlignment.Center, true, null, TextElement.FontSize.Auto, null);

        GameObject atrasButton = addElement ("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f, 0.92f, -8), Anchor.center, null, false);

        atrasButton.AddComponent<ButtonControl> ().OnEvent = delegate(object _param) 
        {
            // Taps are ignored while m_errorDisplayed is set; the other form handlers except the
            // tick follow the same rule.
            if(m_errorDisplayed)
                return;
            // With the tick on, leaving saves whatever is currently typed, even without a login.
            if (m_isTickActive)
                SaveUserAndPass();
            
            RootControl.changeScreen("MenuEligeModoNew"); 
        };

        addText("Cabecera", LocalizationManager.GetTextById(142), new Rect(0.13f, 0.832f, 0.75f, 0.2f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Medium, null);

        addElement("textBoxLogin", "UI/Textures/Botones/textBox", new Vector3(0.5f, 0.665f, 1), Anchor.center, null, false).AddComponent<ButtonControl>().OnEvent = 
        delegate(object _param) 
        {
            if(m_errorDisplayed)
                return;
            // Each tap opens a fresh keyboard with empty text, and Update copies that text on the
            // next frame, so the stored user is replaced by what is typed from scratch.
            m_keyboard = TouchScreenKeyboard.Open(string.Empty);
            m_editingUser = true;
            m_editingPassword = false;
        };

        addElement("textBoxPassword", "UI/Textures/Botones/textBox", new Vector3(0.5f, 0.55f, 1), Anchor.center, null, false).AddComponent<ButtonControl>().OnEvent = 
        delegate(object _param) 
        {
            if(m_errorDisplayed)
                return;
            // The last argument opens the keyboard in secure mode, so typed characters are hidden
            // there too.
            m_keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, true);
            m_editingUser = false;
            m_editingPassword = true;

        };

        addText("LabelUser", string.Empty, new Rect(0.45f, 0.7f, 0.6f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Big, null);
        // The height argument is 3, and z is then raised to 3, above the text box's z of 1.
        m_userText = addText("textUser", string.Empty, new Rect(0.18f, 0.678f, 0.6f, 3), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium, null);
        Vector3 userPos = m_userText.transform.localPosition;
        userPos.z = 3;
        m_userText.transform.localPosition = userPos;
        m_userField = m_userText.GetComponent<GUIText>();

        addText("LabelPassword", string.Empty, new Rect(0.18f, 0.677f, 0.6f, 0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium, null);
        m_passwordText = addText("textPassword", string.Empty, new Rect(0.18f, 0.561f, 0.6f, 3), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Medium, null);
        m_passField = m_passwordText.GetComponent<GUIText>();
        Vector3 passPos = m_passwordText.transform.localPosition;
        passPos.z = 3;
        m_passwordText.transform.localPosition = passPos;

        m_playButton = addElement("SENDBUTTON", "UI/Textures/Botones/btnOKLogin", new Vector3(0.7f, 0.434f, 2), Anchor.center, null, false);
        m_playButton.AddComponent<ButtonControl>().OnEvent = 
        delegate(object _param) 
        { 
            if(m_errorDisplayed)
                return;
            // Checks the visible fields first, then rejects a space anywhere in the full values;
            // both failures show message 159.
            if(m_userField.text == string.Empty || m_passField.text == string.Empty)
            {
                ShowPopUp(LocalizationManager.GetTextById(159), "Error");
                return;
            }
            if (m_realUser.Contains(" ") || m_realPassword.Contains(" "))
            {
                ShowPopUp(LocalizationManager.GetTextById(159), "Error");
                return;
            }
            // The tick is re-read from PlayerPrefs, where its handler saves each toggle.
            m_isTickActive = IsTickActive();
            if(m_isTickActive)
            {
                SaveUserAndPass();
            }
            // Runs as a coroutine, so the screen keeps updating while the request is pending.
            StartCoroutine(SendLoginPetition());
        };

        GameObject playButtonText = addText("SendButtonText", LocalizationManager.GetTextById(143), new Rect (0, 0, 0.4f, 0.3f), TextAlignment.Left, false, Blackboard.colorBrownMenu, TextElement.FontSize.Big, m_playButton.transform);
        // Overrides the position computed from the rect, with z 4 placing the text over the
        // button.
        playButtonText.transform.localPosition = new Vector3(-0.21f, 0.16f, 4);

        // Prefill: the saved user and password are loaded only when the tick was left on.
        m_isTickActive = IsTickActive();

        string tickTexture;
        if (m_isTickActive)
        {
            tickTexture = "check_on";
            string saveUser = LoadSavedUser();
            m_realUser = saveUser;
            if (saveUser.Length > m_maxTextLength)
            {
                // Keeps the last 21 characters; a 25-character name shows from index 4 onward.
                saveUser = saveUser.Substring(saveUser.Length - m_maxTextLength, m_maxTextLength);
            }

            m_userField.text = saveUser;

            m_realPassword = LoadSavedPassword();

            string passwordText = string.Empty;
            int length = 0;

            // Only a count of asterisks is shown, capped at 21, so a 30-character password shows
            // 21 stars.
            if (m_realPassword.Length > m_maxTextLength)
            {
                length = m_maxTextLength;
            }
            else
            {
                length = m_realPassword.Length;
            }

            for (int i = 0 ; i < length ; i++)
            {
                passwordText += "*";
            }

            m_passField.text = passwordText;
        }
        else
        {
            tickTexture = "check_off";
        }

        // The texture name chosen above completes the path, so the tick opens in its saved state.
        m_tickGUITexture = addElement("TickTextBox", "UI/Textures/Botones/" + tickTexture, new Vector3(0.19f, 0.44f, 1), Anchor.center, null, true);
        m_tickGUITexture.AddComponent<ButtonControl>().OnEvent = 
        delegate(object _param) 
        {
            // Flips the image and saves the tick state at once; credentials are saved only on send
            // or back.
            m_isTickActive = !m_isTickActive;
            ChangeTickImage();
            SaveTickState(m_isTickActive);
        };

        addText("Recordarme", LocalizationManager.GetTextById(144), new Rect(0.26f, 0.45f, 0.4f, 3), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, null);

        GameObject registrateBox = addElement("RegistrateCaja", "UI/Textures/Botones/btnLogin", new Vector3(0.494f, 0.31f, 2), Anchor.center, null, false);
        registrateBox.AddComponent<ButtonControl>().OnEvent = 
        delegate(object _param) 
        { 
            if(m_errorDisplayed)
                return;
            Application.OpenURL(Uri.EscapeUriString("http://www.leaguespace.example/registro")); 
        };

        GameObject registrateText = addText("RegistrateCajaText", LocalizationManager.GetTextById(146), new Rect(-0.15f, 0.19f, 0.6f, 0.3f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Medium, registrateBox.transform);
        Vector3 registrateTextPos = registrateText.transform.localPosition;
        registrateTextPos.z = 4;
        registrateText.transform.localPosition = registrateTextPos;
    }

    // Update is called once per frame
    void Update()
    {
        // The base screen's per-frame handling runs before the keyboard text is read.
        ManualUpdate();
        
        if (m_editingUser)
        {
            if(m_keyboard.text.Length > m_maxTextLength)
            {
                // Same trimming as at Start: the field shows only the last 21 characters of what
                // was typed.
                m_userField.text = m_keyboard.text.Substring(m_keyboard.text.Length -  m_maxTextLength, m_maxTextLength);
            }
            else
            {
                m_userField.text = m_keyboard.text;
            }
            // The full text is kept whatever is displayed.
            m_realUser = m_keyboard.text;
        }

        if (m_editingPassword)
        {
            string tempPassword = string.Empty;
            if (m_keyboard.text.Length > m_maxTextLength)
            {
                tempPassword = m_keyboard.text.Substring(m_keyboard.text.Length - m_maxTextLength, m_maxTextLength);
            }
            else
            {
                tempPassword = m_keyboard.text;
            }

            string passwordText = string.Empty;
            // One star per displayed character, so the mask never exceeds 21.
            for (int i = 0 ; i < tempPassword.Length ; i++)
            {
                passwordText += "*";
            }

            m_passField.text = passwordText;
            m_realPassword = m_keyboard.text;
        }
    }

    // Se envian los datos de login al servidor y se genera la lista de jugadores.
    IEnumerator SendLoginPetition()
    {
        string url = "https://app.gamestudio.example/ws/login.php";
        url = System.Uri.EscapeUriString(url);
        WWWForm form = new WWWForm();
        // Credentials are posted as form fields, using the full values rather than the displayed
        // ones.
        form.AddField("usuario", m_realUser);
        form.AddField("password", m_realPassword);
        WWW www = new WWW(url, form);

        // The loop polls once per frame, summing Time.deltaTime. After 10 seconds it stops
        // waiting, and the request counts as failed because isDone is still false.
        float timeThreshold = 10;
        float elapsedTime = 0;

        while (www.isDone == false)
        {
            // Si ha pasado de los 10 segundos muestra un error.
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= timeThreshold)
                break;

            yield return null;
        }

        // Covers both the timeout and a transport error, each showing message 153.
        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            Debug.Log("ERROR: " + www.error);
            Debug.LogError(string.Format("Server not found\n{0}", www.error));

            ShowPopUp(LocalizationManager.GetTextById(153), "Error");
            www.Dispose();
            yield break;
        }

        Debug.Log(www.text);
        string response = www.text;
        www.Dispose();

        // Any missing key, failed cast or unparsable id throws and lands in the catch, which shows
        // message 152.
        try
        {
            Dictionary<string,object> dict = Json.Deserialize(response) as Dictionary<string,object>;
            Dictionary<string, object> user = (Dictionary<string, object>)dict["login"];
            string userId = user["id_usuario"].ToString();
            int usId = int.Parse(userId);

            // An id of -1 marks a rejected login, and the server's own error text is shown.
            if (usId == -1)
            {
                string errorMessage = (string)user["error"];
                ShowPopUp(errorMessage, "Error");

                yield break;
            }

            PlayerPrefs.SetInt("ValbezaUserServer", usId);
            PlayerPrefs.Save();

            // Hidden from here on; closing a later popup shows it again.
            m_playButton.SetActive(false);
            List<object> players = (List<object>)user["jugadores"];
            List<object> states = (List<object>)user["estado_jugadores"];
            Dictionary<string, string> playerInfo = new Dictionary<string, string>();


            // Names and states are paired by index, so the two lists must be the same length.
            if (players.Count != states.Count)
            {
                Debug.LogError("ERROR AL PROCESAR JSON");
                ShowPopUp(LocalizationManager.GetTextById(152), "Error");

                yield break;
            }
            else
            {
                for (int i = 0; i < players.Count; i++)
                {
                    string newPlayer = (string)players[i];
                    // Capitalizes only the first letter: "pLAYER" becomes "Player". An empty name,
                    // or two names equal after this step, throws and reaches the catch.
                    newPlayer = newPlayer[0].ToString().ToUpper() + newPlayer.Substring(1, newPlayer.Length - 1).ToLower();
                    playerInfo.Add(newPlayer, (string)states[i]);
                }

                Court.SetUnlockedValbezaPlayers(playerInfo);
            }

            // The campaign popup is titled with message 158, not "Error", so closing it still
            // leads to player selection through ClosePopUp. The BI event is sent only in the else
            // branch.
            string campana = user.ContainsKey("texto_campana") ? user["texto_campana"] as string : null;
            if (campana != null)
            {
                ShowPopUp(campana, LocalizationManager.GetTextById(158));
            }
            else
            {
				GameConfig.CheckIfFirstLoginValbeza();

				RootControl.changeScreen("MenuSeleccionJugadorValbezaNew");

                BIInterface.AddBIEvent(BIInterface.EventType.LoginValbeza, Blackboard.GetPlatform(), 0, 0f, Game.GameMode.Survival);
            }
        }
        catch
        {
			Debug.Log ("ERROR LOGIN IN VALBEZA");
            ShowPopUp(LocalizationManager.GetTextById(152), "Error");
        }
    }

    /// <summary>
    /// Every popup also hides the send button, so no second request can start while it is shown.
    /// </summary>
    protected override void ShowPopUp(string message, string topMessage)
    {
        base.ShowPopUp(message, topMessage);

        m_playButton.SetActive(false);
    }

    /// <summary>
    /// Re-enables the form; only popups titled exactly "Error" keep the user on this screen.
    /// </summary>
    protected override void ClosePopUp()
    {
        base.ClosePopUp();

        m_errorDisplayed = false;
        m_playButton.SetActive(true);

        if (m_errorMessageTop.text == "Error")
            return;
        // Pasamos a la pantalla de seleccion de jugador.
        GameConfig.CheckIfFirstLoginValbeza();
        
        RootControl.changeScreen("MenuSeleccionJugadorValbezaNew");
    }

    private void SaveUserAndPass()
    {
        PlayerPrefs.SetString(m_userKey, m_realUser);
        PlayerPrefs.SetString(m_passKey, m_realPassword);
        PlayerPrefs.Save();
    }

    private string LoadSavedUser()
    {
        if (!PlayerPrefs.HasKey(m_userKey))
            return string.Empty;

        return PlayerPrefs.GetString(m_userKey);
    }

    private string LoadSavedPassword()
    {
        if (!PlayerPrefs.HasKey(m_passKey))
            return string.Empty;

        return PlayerPrefs.GetString(m_passKey);
    }

    /// <summary>
    /// Writes 1 or 0 under the tick key.
    /// </summary>
    private void SaveTickState(bool active)
    {
        int tickValue;
        if (active)
            tickValue = 1;
        else
            tickValue = 0;

        PlayerPrefs.SetInt(m_savedDataTickKey, tickValue);
    }

    /// <summary>
    /// A missing key, or any value other than 1, reads as off.
    /// </summary>
    private bool IsTickActive()
    {
        if (!PlayerPrefs.HasKey(m_savedDataTickKey))
            return false;

        int tickValue = PlayerPrefs.GetInt(m_savedDataTickKey);
        if (tickValue == 1)
            return true;

        return false;
    }

    /// <summary>
    /// Swaps between the two textures loaded at Start to match m_isTickActive.
    /// </summary>
    private void ChangeTickImage()
    {
        if (m_isTickActive)
            m_tickGUITexture.GetComponent<GUITexture>().texture = m_tickOnTexture;
        else
            m_tickGUITexture.GetComponent<GUITexture>().texture = m_tickOffTexture;
    }
}

/*
 * Builds tracking event URLs as slash-separated path segments of coded values and passes them to a
 * BIManager component that Init creates. Init fills the code tables and must run once, before
 * AddBIEvent or SaveEventsToDisk. Every URL holds the game type, device id, event code, origin,
 * platform and user, then the fields for its event type and a closing slash.
 * BIManager.GetDateFromEventUrl reads the event code and date back by segment position, so the two
 * must stay in step.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BIInterface
{
    public enum PlatformEvent
    {
        iphone = 1,
        ipad,
        android,
        pc,
        ipod
    }

    public enum EventType
    {
        Login = 1,
        Reto,
        InicioPartido,
        FinPartido,
        FinPartidoMenu,
        Publicidad,
        ValidacionPinCode,
        LoginValbeza,
        InicioPartidoValbeza,
        FinPartidoValbeza
    }

    static BIManager m_BIManager;
    static GameObject m_BIManagerObject;

    /// <summary>
    /// Fixed segments placed in every URL.
    /// </summary>
    static string m_gameType = "g00001";
    static string m_logged = "SI";
    static string m_userId = "99999";
    static string m_from = "f00004";
    /// <summary>
    /// Filled by SetEventValues; a value missing from these tables makes the indexer throw
    /// KeyNotFoundException in AddBIEvent.
    /// </summary>
    static Dictionary<Game.GameMode, string> m_gameModeValues = new Dictionary<Game.GameMode, string>();
    static Dictionary<PlatformEvent, string> m_platformEventValues = new Dictionary<PlatformEvent, string>();
    static Dictionary<EventType, string> m_eventTypeValues = new Dictionary<EventType, string>();


    public static void Init()
    {
        // SetEventValues uses Add, so a second Init throws ArgumentException for duplicate keys.
        SetEventValues();
        m_BIManagerObject = new GameObject();
        m_BIManagerObject.name = "BIMAnager";
        m_BIManager = m_BIManagerObject.AddComponent<BIManager>();
        m_BIManager.Init();
    }

    public static void AddBIEvent(EventType eventType, PlatformEvent platform, int playerId = 0, float idPartido = 0, Game.GameMode gameMode = Game.GameMode.Survival)
    {
        // After Split('/') this base gives "http:", "", the host and "g00001" at indices 0 to 3;
        // the device id is 4, the event code 5, the origin 6, the platform 7 and the user 8.
        string eventUrl = "http://biservices.example/" + m_gameType;

        //DEVICE VALIDATION STRING: 
        eventUrl += "/" + SystemInfo.deviceUniqueIdentifier;

        eventUrl += "/" + m_eventTypeValues[eventType];
        eventUrl += "/" + m_from;
        eventUrl += "/" + m_platformEventValues[platform];
        eventUrl += "/" + m_userId;

        switch (eventType)
        {
            case EventType.Login:
            case EventType.ValidacionPinCode:
            case EventType.LoginValbeza:
                // Login-type events put the 14-digit timestamp at index 9.
                eventUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                break;
            case EventType.Reto:
                // Reto puts "id99999" at 9 and the timestamp at 10.
                eventUrl += "/id99999";
                eventUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                break;
            case EventType.InicioPartido:
            case EventType.InicioPartidoValbeza:
                // Match events put the mode at 9, the login flag at 10, the timestamp at 11, then
                // the match id and player id.
                eventUrl += "/" + m_gameModeValues[gameMode];
                eventUrl += "/" + m_logged;
                eventUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                eventUrl += "/" + idPartido.ToString();
                eventUrl += "/" + playerId.ToString();
                break;
            case EventType.FinPartido:
            case EventType.FinPartidoValbeza:
                eventUrl += "/" + m_gameModeValues[gameMode];
                eventUrl += "/" + m_logged;
                eventUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                eventUrl += "/" + idPartido.ToString();
                eventUrl += "/" + playerId.ToString();
                break;
            case EventType.FinPartidoMenu:
                eventUrl += "/" + m_gameModeValues[gameMode];
                eventUrl += "/" + m_logged;
                eventUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                eventUrl += "/" + idPartido.ToString();
                eventUrl += "/" + playerId.ToString();
                break;
            case EventType.Publicidad:
                // The tapped ad link goes in escaped as one segment at index 9, with the timestamp
                // after it.
                eventUrl += "/" + System.Uri.EscapeDataString(Blackboard.LastAdUrlOpened);
                eventUrl += "/" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
                break;
        }

        eventUrl += "/";

        // BIManager stores the URL first and sends only once enough events are waiting.
        m_BIManager.SendBIEvent(eventUrl);
    }

    static void SetEventValues()
    {
        m_gameModeValues.Add(Game.GameMode.Challenge, "m00001");
        m_gameModeValues.Add(Game.GameMode.Survival, "m00002");
        m_gameModeValues.Add(Game.GameMode.Valbeza, "m00003");

        m_platformEventValues.Add(PlatformEvent.iphone, "p00001");
        m_platformEventValues.Add(PlatformEvent.ipad, "p00002");
        m_platformEventValues.Add(PlatformEvent.android, "p00003");
        m_platformEventValues.Add(PlatformEvent.pc, "p00004");
        m_platformEventValues.Add(PlatformEvent.ipod, "p00005");

        m_eventTypeValues.Add(EventType.Login, "e00001");
        m_eventTypeValues.Add(EventType.Reto, "e00002");
        m_eventTypeValues.Add(EventType.InicioPartido, "e00003");
        m_eventTypeValues.Add(EventType.FinPartido, "e00004");
        m_eventTypeValues.Add(EventType.FinPartidoMenu, "e00005");
        m_eventTypeValues.Add(EventType.Publicidad, "e00006");
        m_eventTypeValues.Add(EventType.ValidacionPinCode, "e00007");
        m_eventTypeValues.Add(EventType.LoginValbeza, "e00008");
        m_eventTypeValues.Add(EventType.InicioPartidoValbeza, "e00009");
        m_eventTypeValues.Add(EventType.FinPartidoValbeza, "e00010");
    }

    /// <summary>
    /// Writes the pending events to PlayerPrefs through BIManager so they can be reloaded on the
    /// next Init.
    /// </summary>
    public static void SaveEventsToDisk ()
    {
        m_BIManager.SaveEventsToMemory();
    }
}

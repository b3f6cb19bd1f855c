/*
 * Holds tracking event URLs in a dictionary keyed by event id, each with a Waiting or Sent state.
 * When SendBIEvent finds at least 2 events Waiting, it starts up to 10 WWW requests as coroutines,
 * and each request waits at most 6 s. A success removes the event; an error or timeout puts it
 * back to Waiting, to be retried in a later round. SaveEventsToMemory writes the URLs to
 * PlayerPrefs as "BIEvent#" plus an index, and Init reads them back, deletes the keys and uses
 * each URL's date segment, numbered, as the id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Bi events handler Manager.
/// 
/// No tiene por que ser mono, realmente es para poder hacer coroutinas
/// </summary>
public class BIManager : MonoBehaviour 
{
    /// <summary>
    /// Keys run from "BIEvent#0" to "BIEvent#99".
    /// </summary>
    const string m_BIStoreDataPrefix = "BIEvent#";

    public enum EventState
    {
        Waiting = 1,
        Sent,
        Received
    }

    /// <summary>
    /// A struct, so a state change made on a copy must be written back into m_BIEvents, as
    /// GetWaitingEvent and SendBIPetition do.
    /// </summary>
    public struct BIEvent
    {
        public string eventId;
        public string eventUrl;
        public EventState state;
    }

    Dictionary<string, BIEvent> m_BIEvents = new Dictionary<string, BIEvent>();
    int m_maxEventsStored = 100;

    Queue<BIEvent> m_eventBuffer = new Queue<BIEvent>();
    /// <summary>
    /// Two waiting events start a send round.
    /// </summary>
    int m_bufferSendSize = 2; //numero de peticiones necesarias para que mande

    /// <summary>
    /// At most 10 requests start per round.
    /// </summary>
    int m_bufferSendSizeMax = 10; //numero de peticiones max por ronda

    bool[] m_freeBIEventsIndex;

    bool m_init = false;

    /// <summary>
    /// Numbers every event, so events of the same frame or second keep ids of their own.
    /// </summary>
    int m_eventNumber = 0;

    /// <summary>
    /// Inits the manager and loads the events stored in memory.
    /// </summary>
    public void Init()
    {
        m_freeBIEventsIndex = new bool[m_maxEventsStored];
        LoadEventsFromMemory();

        m_init = true;
    }

    void Update()
    {
        
    }

    public void SendBIEvent(string url)
    {
        //1- SAVE PETITION IN MEMORY (STORE CURRENT MEMORY)
        if (!SaveNewEvent(url))
        {
            Debug.LogError("NO SE PUEDEN ENCOLAR MAS PETICIONES");
        }

        //2- ENOUGH EVENTS WAITING?
        if (EnoughWaitingEvents())
        {
            //3- SEND EVENT
            SendAndProcessEvents();
        }
    }

    /// <summary>
    /// Stops counting as soon as the threshold is reached.
    /// </summary>
    bool EnoughWaitingEvents()
    {
        int waitingEventsCount = 0;

        foreach(BIEvent auxEvent in m_BIEvents.Values)
        {
            if (auxEvent.state == EventState.Waiting)
                waitingEventsCount++;

            if (waitingEventsCount >= m_bufferSendSize)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Envia los eventos que se han guardado como waitForSend (pueden haber suficientes, pero no queremos desbordar con FLOOD)
    /// </summary>
    void SendAndProcessEvents()
    {
        //process and send the petitions
        for (int i = 0; i < m_bufferSendSizeMax; i++)
        {
            BIEvent auxEvent = GetWaitingEvent();

            if (auxEvent.eventId != "-999")
                StartCoroutine(SendBIPetition(auxEvent));
        }
    }

    BIEvent GetWaitingEvent()
    {
        // Returns right after writing to the dictionary, so the key enumeration is never advanced
        // after a change.
        foreach(string key in m_BIEvents.Keys)
        {
            BIEvent auxEvent = m_BIEvents[key];

            if (auxEvent.state == EventState.Waiting)
            {
                auxEvent.state = EventState.Sent;
                m_BIEvents[key] = auxEvent;
                return auxEvent;
            }
        }

        return new BIEvent { eventId = "-999" };
    }

    bool SaveNewEvent(string url, bool loadedFromMemory = false)
    {
        if (m_BIEvents.Count >= m_maxEventsStored)
        {
            return false;
        }

        BIEvent newEvent = new BIEvent();

        newEvent.eventUrl = url;

        if (!loadedFromMemory)
            newEvent.eventId = System.DateTime.Now.ToString("yyyyMMddHHmmss") + Time.time.ToString() + "#" + m_eventNumber++;
        else
        {
            // Reloaded events take their URL's date, numbered, as the id.
            string eventDate = GetDateFromEventUrl(url);
            newEvent.eventId = eventDate + "#" + m_eventNumber++;
        }
            
        newEvent.state = EventState.Waiting;

        if (!m_BIEvents.ContainsKey(newEvent.eventId))
        {
            m_BIEvents.Add(newEvent.eventId, newEvent);
        }

        Debug.Log("=======================>CURRENT EVENTS: " + m_BIEvents.Count);

        return true;
    }

    /// <summary>
    /// Unlike SaveNewEvent, this takes the caller's id, and Add throws ArgumentException if that id
    /// already exists.
    /// </summary>
    void SaveNewEventLoaded(string url, string id)
    {
        if (m_BIEvents.Count >= m_maxEventsStored)
        {
            return;
        }

        BIEvent newEvent = new BIEvent();

        newEvent.eventUrl = url;

        newEvent.eventId = id;

        newEvent.state = EventState.Waiting;

        m_BIEvents.Add(newEvent.eventId, newEvent);
    }

    IEnumerator SendBIPetition(BIEvent newEvent)
    {
        WWW www = new WWW(newEvent.eventUrl);

        float elapsedTime = 0f;

        //este es un while cutre que lo que hace es no comprobar si ha enviado toda la info, sino si ha superado cierto tiempo de espera
        while (!www.isDone)
        {
            // The timeout counts game time through Time.deltaTime: 6 s of frames.
            elapsedTime += Time.deltaTime;

            if (elapsedTime >= 6f)
                break;

            yield return null;
        }

        // A timeout or error returns the event to Waiting; it is retried when a later SendBIEvent
        // starts a round.
        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("ERROR EN LA LLAMADA A " + newEvent.eventUrl);
            BIEvent auxEvent = m_BIEvents[newEvent.eventId];
            auxEvent.state = EventState.Waiting;
            m_BIEvents[newEvent.eventId] = auxEvent;
            www.Dispose();

            yield break;
        }
        else if(www.isDone)
        {
            Debug.Log("LLAMADA OK A " + newEvent.eventUrl);
            // Removed on success, so it is neither resent nor saved to disk.
            m_BIEvents.Remove(newEvent.eventId);
            www.Dispose();
        }
    }

    void LoadEventsFromMemory()
    {
        int loadedEvents = 0;

        // Checks all indices from 0 to 99, so gaps in the numbering are allowed.
        for (int i = 0; i < m_maxEventsStored; i++)
        {
            if (PlayerPrefs.HasKey(m_BIStoreDataPrefix + i.ToString()))
            {
                string eventUrl = PlayerPrefs.GetString(m_BIStoreDataPrefix + i.ToString());
				
				//BORRAR BIEVENTO DE PLAYERPREFS
				PlayerPrefs.DeleteKey(m_BIStoreDataPrefix + i.ToString());
				
				
                // Loaded events come back as Waiting and go out only when a later SendBIEvent
                // finds enough of them.
                SaveNewEvent(eventUrl, true);
                loadedEvents++;
            }
        }

        Debug.Log("===================>LOADED EVENTS: " + loadedEvents);
    }

    public void SaveEventsToMemory()
    {
        //SOLO LOS QUE NO SE PUDIERON ENVIAR (EN ESPERA DE ENVIARSE)
        int i = 0;
        // Writes every held event whatever its state, numbered from 0 in dictionary order,
        // stopping at 100.
        foreach (string key in m_BIEvents.Keys)
        {
            PlayerPrefs.SetString(m_BIStoreDataPrefix + i.ToString(), m_BIEvents[key].eventUrl);
            i++;

            if (i >= m_maxEventsStored)
                break;
        }
        // Keys left from an earlier, longer save would bring back events already sent.
        for (int j = i; j < m_maxEventsStored; j++)
            PlayerPrefs.DeleteKey(m_BIStoreDataPrefix + j.ToString());
        PlayerPrefs.Save();
        Debug.Log("================>SAVED EVENTS: " + i);
    }
	
	public string GetDateFromEventUrl(string url)
	{
		// For a URL with "e00003" at index 5, Substring(4,2) gives "03", which is 3,
		// InicioPartido; "e00010" gives FinPartidoValbeza. An unlisted code returns an empty
		// string.
		string[] urlValues = url.Split('/');
		int eventTypeId = System.Convert.ToInt32(urlValues[5].Substring(4,2));
		BIInterface.EventType eventType = (BIInterface.EventType) eventTypeId;
		string date = string.Empty;
		
		switch (eventType)
		{
		case BIInterface.EventType.Login:
		case BIInterface.EventType.ValidacionPinCode:
		case BIInterface.EventType.LoginValbeza:
			date = urlValues[9];
			break;
		case BIInterface.EventType.Reto:
		case BIInterface.EventType.Publicidad:
			date = urlValues [10];
			break;
		case BIInterface.EventType.InicioPartido:
		case BIInterface.EventType.FinPartido:
		case BIInterface.EventType.FinPartidoMenu:
		case BIInterface.EventType.InicioPartidoValbeza:
		case BIInterface.EventType.FinPartidoValbeza:
			date = urlValues [11];
			break;
		}
		
		
		return date;
	}
	
}

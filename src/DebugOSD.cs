/*
 * Keeps one lazily created overlay object that draws two panels on each GUI pass: timed messages,
 * whose lifetimes Update counts down and removes at zero, and named values read by calling
 * registered callbacks. Both lists are static, so all callers share them through Instance.
 * AddMessage and Subscribe fill the lists, and sliders set each panel's offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugOSD : MonoBehaviour
{
    private delegate string GenericSuscriptor<T>(T t);
    static Dictionary<string, System.Func<string> > m_subscriptors = new Dictionary<string, System.Func<string>>();
	public struct TempMessage
	{
		public string message;
		public float lifeTime;
		
		public TempMessage(string msg,float time)
		{
			message = msg;
			lifeTime = time;
		}
	}
	static List<TempMessage> m_tempMessages = new List<TempMessage>();

    static DebugOSD m_instance = null;
    public static DebugOSD Instance
    {
        get
        {
            // The first access creates the host object and keeps it across scene loads.
            if (!m_instance)
            {
                m_instance = new GameObject("DEBUGOSD").AddComponent<DebugOSD>();
                DontDestroyOnLoad(m_instance);
            }
            return m_instance;
        }
    }

    // Use this for initialization
    void Start ()
    {
	}

    public float m_horSliderTempMsg;
    public float m_vertSliderTempMsg;
    public float m_vertSliderSusc;
    public float m_horSliderSusc = Screen.width * 0.85f;

	/// <summary>
	/// Time is in seconds; for example, 2 at 60 frames per second lasts about 120 frames.
	/// </summary>
	public void AddMessage(string message, float time)
	{
		m_tempMessages.Add(new TempMessage(message,time));
	}

    /// <summary>
    /// Dictionary.Add throws if the name is already registered, so unsubscribe before registering
    /// the same name again.
    /// </summary>
    public void Subscribe(string name, System.Func<string> func)
    {
        m_subscriptors.Add(name, func);
    }

    /// <summary>
    /// Unknown names are ignored.
    /// </summary>
    public void UnSubscribe(string name)
    {
        if(m_subscriptors.ContainsKey(name))
        {
            m_subscriptors.Remove(name);
        }
    }

	// Update is called once per frame
	void Update ()
	{
		for (int i=0;i <m_tempMessages.Count;i++)
		{
			// TempMessage is a struct, so the decremented copy must be written back into the list.
			TempMessage auxMessageTemp = m_tempMessages[i];
			auxMessageTemp.lifeTime -= Time.deltaTime;
			// Decrementing i after a removal keeps the loop from skipping the element that shifts
			// into this slot.
			if(auxMessageTemp.lifeTime <= 0)
				m_tempMessages.RemoveAt(i--);
			else
				m_tempMessages[i] = auxMessageTemp;
		}
	}

	void OnGUI()
	{
		if (m_tempMessages.Count >0)
		{
			// The slider values offset the panel's group, which is how the panel is dragged.
			m_horSliderTempMsg = GUI.HorizontalSlider(new Rect(0,0,200,20), m_horSliderTempMsg, 0, Screen.width);
			m_vertSliderTempMsg = GUI.VerticalSlider(new Rect(0,20,20,200), m_vertSliderTempMsg, 0, Screen.height);
			GUI.BeginGroup(new Rect(m_horSliderTempMsg,m_vertSliderTempMsg,Screen.width,Screen.height));
			GUI.Box(new Rect(0,0,200,m_tempMessages.Count * 20), string.Empty);
			// Rows are 15 pixels apart, while the box grows by 20 pixels per message.
			for (int i=0;i<m_tempMessages.Count;i++)
				GUI.Label(new Rect(0,15*i,Screen.width,Screen.height),m_tempMessages[i].message);
			
			GUI.EndGroup();
		}
		
        if (m_subscriptors.Count > 0)
        {
			m_horSliderSusc =  GUI.HorizontalSlider(new Rect(Screen.width-200,0,200,20), m_horSliderSusc, 0, Screen.width);
			m_vertSliderSusc = GUI.VerticalSlider(new Rect(Screen.width-10,20,20,200), m_vertSliderSusc, 0, Screen.height);
			GUI.BeginGroup(new Rect(m_horSliderSusc,m_vertSliderSusc,400,400));
            GUI.Box(new Rect(0, 0, 200, m_subscriptors.Count * 20), string.Empty);
            int i = 0;
            // Every callback runs on each GUI call, so each one should be cheap.
            foreach (KeyValuePair<string, System.Func<string>> kvp in m_subscriptors)
            {
                GUI.Label(new Rect(0, 15 * i, 300, 30), kvp.Key + ": " + kvp.Value());
                ++i;
            }
            GUI.EndGroup();
        }
	}

    void OnDestroy()
    {
        m_subscriptors.Clear();
        Destroy(m_instance.gameObject);
    }
}

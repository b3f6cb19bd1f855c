using UnityEngine;

/// <summary>
/// Calls OnEvent when a touch is released over this object's GUITexture.
/// </summary>
public class ButtonControl : MonoBehaviour
{
    public Event OnEvent;

    protected virtual void Update()
    {
        if (Input.GetMouseButtonUp(0) && OnEvent != null && GetComponent<GUITexture>().HitTest(Input.mousePosition))
            Pressed();
    }

    protected virtual void Pressed()
    {
        OnEvent(null);
    }
}

/// <summary>
/// A button with two pictures; each press flips its state and hands the new state to OnEvent.
/// State two shows the second picture.
/// </summary>
public class TwoStatesButtonControl : ButtonControl
{
    Texture m_stateOneTexture;
    Texture m_stateTwoTexture;
    bool m_stateTwo;

    public TwoStatesButtonControl setStateTwo(string texture)
    {
        m_stateOneTexture = GetComponent<GUITexture>().texture;
        m_stateTwoTexture = TextureLibrary.GetTexture(texture);
        return this;
    }

    public TwoStatesButtonControl setState(bool stateTwo)
    {
        m_stateTwo = stateTwo;
        GetComponent<GUITexture>().texture = stateTwo ? m_stateTwoTexture : m_stateOneTexture;
        return this;
    }

    protected override void Pressed()
    {
        setState(!m_stateTwo);
        OnEvent(m_stateTwo);
    }
}

/// <summary>
/// A button that glows: its transparency pulses over time.
/// </summary>
public class ShinniButtonControl : ButtonControl
{
    protected override void Update()
    {
        base.Update();
        GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.4f + 0.1f * (float)System.Math.Sin(Time.time * 4f));
    }
}

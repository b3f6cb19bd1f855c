/*
 * Provides the building blocks of the newer screens: textures placed in viewport coordinates with
 * z as the layer and sized from the base resolution, text elements with an optional shadow child,
 * a pop-up built on first use, and a back key that goes to another screen through RootControl.
 * Subclasses set m_backButtonScreen and call addElement and addText in their own setup.
 */
using UnityEngine;

/// <summary>
/// Callback type of ButtonControl; the parameter is null, or the new state for a two-state button.
/// </summary>
public delegate void Event(object _param);

public enum Anchor
{
    center
}

/// <summary>
/// A text element of a screen: a GameObject holding a GUIText.
/// </summary>
public class TextElement : GameObject
{
    public enum FontSize
    {
        Small,
        Medium,
        Big,
        Auto
    }

    public TextElement(string name) : base(name)
    {
    }

    // Auto takes most of the height given for the text, in pixels.
    public static int GetFontSize(FontSize size, float heightInPixels)
    {
        // Integer division on a 1920-pixel-high screen gives Small 48, Medium 60 and Big 80; Auto
        // with 100 pixels gives 80.
        switch (size)
        {
            case FontSize.Small: return Screen.height / 40;
            case FontSize.Medium: return Screen.height / 32;
            case FontSize.Big: return Screen.height / 24;
            default: return (int)(heightInPixels * 0.8f);
        }
    }
}

/// <summary>
/// Base of the newer screens. Elements are placed in viewport coordinates (0..1) with z as the
/// layer; textures keep their size at the base resolution, scaled to the screen.
/// </summary>
public class BaseScreen : MonoBehaviour
{
    // Pantalla a la que se vuelve con la tecla de retroceso.
    protected string m_backButtonScreen;

    protected bool m_errorDisplayed;
    protected GUIText m_errorMessageTop;
    GUIText m_errorMessage;
    /// <summary>
    /// Built on the first ShowPopUp and reused after that.
    /// </summary>
    GameObject m_popUp;

    // stretch: the height follows the screen height instead of keeping the texture's aspect.
    protected GameObject addElement(string name, string texture, Vector3 position, Anchor anchor, Transform parent, bool stretch)
    {
        GameObject element = new GameObject(name);
        // With no parent, the element hangs from the screen object itself.
        element.transform.parent = parent != null ? parent : transform;
        element.transform.localPosition = position;
        element.transform.localScale = Vector3.zero;

        GUITexture guiTexture = element.AddComponent<GUITexture>();
        guiTexture.texture = TextureLibrary.GetTexture(texture);
        float scaleX = Screen.width / Blackboard.BaseScreenRes.x;
        // With the 640-wide base on a 1280x1920 screen, scaleX is 2, and a 100x50 texture is drawn
        // 200x100. Without stretch the height uses scaleX too, which keeps the texture's aspect.
        float scaleY = stretch ? Screen.height / Blackboard.BaseScreenRes.y : scaleX;
        float width = guiTexture.texture ? guiTexture.texture.width * scaleX : 0;
        float height = guiTexture.texture ? guiTexture.texture.height * scaleY : 0;
        // Centres the picture on the transform's position.
        guiTexture.pixelInset = new Rect(-width / 2f, -height / 2f, width, height);
        return element;
    }

    protected TextElement addText(string name, string text, Rect position, TextAlignment alignment, bool shadow, Color? color, TextElement.FontSize size, Transform parent = null)
    {
        TextElement element = new TextElement(name);
        element.transform.parent = parent != null ? parent : transform;
        element.transform.localPosition = new Vector3(position.x, position.y, 0);
        // The height is a fraction of the screen: 0.0447 * 1920 ≈ 85.8 pixels, which Auto turns
        // into 68.
        AddGUIText(element, text, alignment, color ?? Color.white, TextElement.GetFontSize(size, position.height * Screen.height));

        if (shadow)
        {
            GameObject shadowObject = new GameObject(name + "Shadow");
            shadowObject.transform.parent = element.transform;
            shadowObject.transform.localPosition = new Vector3(0, 0, -0.1f);
            // The shadow copies the main font size. It sits 0.1 lower in z and 2 pixels right and
            // down, relative to its parent text.
            AddGUIText(shadowObject, text, alignment, Color.black, element.GetComponent<GUIText>().fontSize).pixelOffset = new Vector2(2, -2);
        }
        return element;
    }

    static GUIText AddGUIText(GameObject owner, string text, TextAlignment alignment, Color color, int fontSize)
    {
        GUIText guiText = owner.AddComponent<GUIText>();
        guiText.text = text;
        guiText.alignment = alignment;
        // The anchor follows the alignment, so the position names the left edge, the right edge or
        // the centre, vertically in the middle.
        guiText.anchor = alignment == TextAlignment.Left ? TextAnchor.MiddleLeft : alignment == TextAlignment.Right ? TextAnchor.MiddleRight : TextAnchor.MiddleCenter;
        guiText.color = color;
        guiText.fontSize = fontSize;
        return guiText;
    }

    protected void changeZText(GameObject text, float z)
    {
        Vector3 position = text.transform.localPosition;
        position.z = z;
        text.transform.localPosition = position;
    }

    protected void Update()
    {
        ManualUpdate();
    }

    // La tecla de retroceso vuelve a la pantalla anterior.
    protected void ManualUpdate()
    {
        // A null or empty back screen turns the key off.
        if (Input.GetKeyDown(KeyCode.Escape) && !string.IsNullOrEmpty(m_backButtonScreen))
            RootControl.changeScreen(m_backButtonScreen);
    }

    // Muestra un mensaje con su titulo y un boton OK que lo cierra.
    protected virtual void ShowPopUp(string message, string topMessage)
    {
        // Later calls only change the texts and show the existing pop-up again.
        if (m_popUp == null)
        {
            m_popUp = addElement("PopUp", "UI/Textures/Varios/pop-up", new Vector3(0.5f, 0.45f, 10), Anchor.center, null, false);
            // Parented to the pop-up, so the title's position is an offset from the pop-up's
            // centre.
            m_errorMessageTop = addText("PopUpTitle", string.Empty, new Rect(0, 0.15f, 0.8f, 0.0447f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Big, m_popUp.transform).GetComponent<GUIText>();
            m_errorMessage = addText("PopUpText", string.Empty, new Rect(0, 0.03f, 0.8f, 0.0447f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium, m_popUp.transform).GetComponent<GUIText>();

            GameObject ok = addElement("PopUpOK", "UI/Textures/Botones/btn_peqX", new Vector3(0, -0.23f, 1), Anchor.center, m_popUp.transform, false);
            // The OK button closes the pop-up through the virtual ClosePopUp, so subclasses can
            // add to the closing.
            ok.AddComponent<ButtonControl>().OnEvent = delegate(object _param) { ClosePopUp(); };
            addText("PopUpOKText", "OK", new Rect(0, 0, 0.4f, 0.0468f), TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big, ok.transform);
        }

        m_errorMessageTop.text = topMessage;
        m_errorMessage.text = message;
        m_popUp.SetActive(true);
        m_errorDisplayed = true;
    }

    protected virtual void ClosePopUp()
    {
        m_popUp.SetActive(false);
    }
}

/*
 * Builds the older menus out of child GameObjects: a full-screen background, elements placed from
 * base-resolution top-left positions, and text paragraphs with an optional shadow copy. Each
 * frame, Update reads the position and gesture from the InputInterface that Init stored.
 * CheckInput then picks the first active button child whose MainTexture is under a tap and passes
 * its name, without the "GUI_" prefix, to MenuManager.ChangeState. Init has to run before the
 * first Update, because Update uses the input and manager it keeps. TwoStatesImage watches taps on
 * its own, and NotificationManager removes each text after its time.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the older menus run by MenuManager. Elements are given at the base resolution
/// (640x960) by their top-left corner, y down from the top. Buttons are "GUI_" + name objects with
/// their picture in a "MainTexture" child; a tap on one hands its name to MenuManager.
/// </summary>
public class BaseMenu : MonoBehaviour
{
    public enum DecorativeElements
    {
        Static
    }

    protected InputInterface m_input;
    protected MenuManager m_menuManager;

    public void Init(string background, InputInterface touchManager, MenuManager menuManager)
    {
        m_input = touchManager;
        m_menuManager = menuManager;
        gameObject.name = "BaseMenu";

        GameObject backgroundObject = new GameObject("background");
        backgroundObject.transform.parent = transform;
        // Zero scale leaves the pixel inset alone to set the size, so the background covers
        // exactly Screen.width by Screen.height from the bottom-left corner.
        backgroundObject.transform.localScale = Vector3.zero;
        GUITexture backgroundTexture = backgroundObject.AddComponent<GUITexture>();
        backgroundTexture.texture = TextureLibrary.GetTexture(background);
        backgroundTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
    }

    GameObject AddElement(Vector2 position, string name, string texture, bool isButton)
    {
        GameObject element = new GameObject("GUI_" + name);
        element.transform.parent = transform;
        element.transform.localScale = Vector3.zero;
        GuiElement guiElement = element.AddComponent<GuiElement>();
        guiElement.isButton = isButton;
        // Only y can change, since GetPositionInRatio keeps x. With a 640x960 base on a 640x1136
        // screen, y 100 becomes 100 * 1.775 * 640 / 960 ≈ 118.3, so the offset is (0, 18.3); on a
        // 2:3 screen it is zero.
        guiElement.ratioOffset = Utils.GetPositionInRatio(position) - position;

        GameObject mainTexture = new GameObject("MainTexture");
        mainTexture.transform.parent = element.transform;
        mainTexture.transform.localScale = Vector3.zero;
        GUITexture guiTexture = mainTexture.AddComponent<GUITexture>();
        guiTexture.texture = TextureLibrary.GetTexture(texture);
        // A texture that fails to load gives a zero size and an empty rectangle instead of an
        // exception.
        Vector2 size = guiTexture.texture ? new Vector2(guiTexture.texture.width, guiTexture.texture.height) : Vector2.zero;
        // On a 1280x1920 screen, position (40, 100) and size (200, 80) become the rectangle x 80,
        // y 1920 - 180 * 2 = 1560, width 400, height 160.
        guiTexture.pixelInset = Utils.GetScaleForBanner(position, size, guiTexture);
        return element;
    }

    protected void AddButtonOneImage(Vector2 position, string name, string texture)
    {
        AddElement(position, name, texture, true);
    }

    protected void AddButtonOneImageShinning(Vector2 position, string name, string texture)
    {
        AddElement(position, name, texture, true);
    }

    protected void AddButton(Vector2 position, string name, string texture, string secondTexture, Button.ButtonType type)
    {
        GameObject button = AddElement(position, name, texture, true);
        // The component looks up the MainTexture child, so it can only be added after AddElement
        // has built it. Other types get no extra component, and their taps only reach MenuManager.
        if (type == Button.ButtonType.TwoStatesImage)
            button.AddComponent<TwoStatesImage>().Init(texture, secondTexture, m_input);
    }

    /// <summary>
    /// isButton is false here, so CheckInput never reports these elements.
    /// </summary>
    protected void AddDecorativeElement(Vector2 position, string name, string texture, string text, DecorativeElements type, int layer = 0)
    {
        AddElement(position, name, texture, false);
    }

    // Texto en un objeto con el nombre dado, hijo "text" (y "Shadow_text" si lleva sombra).
    protected void AddTextParagraph(Rect position, string text, string name, TextAlignment alignment, bool shadow, Color? color = null, TextElement.FontSize size = TextElement.FontSize.Medium)
    {
        GameObject paragraph = new GameObject(name);
        paragraph.transform.parent = transform;

        // The anchor is the rectangle's left edge, middle or right edge; for Center, x 40 and
        // width 200 give 140.
        float x = alignment == TextAlignment.Left ? position.x : alignment == TextAlignment.Center ? position.x + position.width / 2f : position.x + position.width;
        // Scales to pixels and flips y to count up from the bottom: on 1280x1920, x 140 and y 100
        // give (280, 1720).
        Vector2 offset = new Vector2(x * Screen.width / Blackboard.BaseScreenRes.x, Screen.height - position.y * Screen.height / Blackboard.BaseScreenRes.y);
        // The height in pixels only matters for the Auto size.
        int fontSize = TextElement.GetFontSize(size, position.height * Screen.height / Blackboard.BaseScreenRes.y);

        // The shadow is the same text moved 2 pixels right and 2 down, always in black.
        if (shadow)
            AddText(paragraph, "Shadow_text", text, offset + new Vector2(2, -2), alignment, Color.black, fontSize);
        AddText(paragraph, "text", text, offset, alignment, color ?? Color.white, fontSize);
    }

    static void AddText(GameObject paragraph, string name, string text, Vector2 offset, TextAlignment alignment, Color color, int fontSize)
    {
        GameObject textObject = new GameObject(name);
        textObject.transform.parent = paragraph.transform;
        GUIText guiText = textObject.AddComponent<GUIText>();
        guiText.text = text;
        guiText.pixelOffset = offset;
        guiText.alignment = alignment;
        guiText.color = color;
        guiText.fontSize = fontSize;
    }

    // Nombre del boton tocado, o "none".
    protected string CheckInput(Vector2 position, InputInterface.GestureType gesture)
    {
        // Drags, and frames with no gesture, never pick a button.
        if (gesture != InputInterface.GestureType.Tap)
            return "none";

        // Children are checked in the order they were added, and the first match wins. The
        // background and text paragraphs have no GuiElement, so the null check skips them.
        for (int i = 0; i < transform.childCount; i++)
        {
            GuiElement element = transform.GetChild(i).GetComponent<GuiElement>();
            // Every GuiElement made by AddElement has a MainTexture child. Inactive buttons are
            // skipped, and "GUI_Play" gives back "Play".
            if (element != null && element.isButton && element.gameObject.activeSelf && element.transform.Find("MainTexture").GetComponent<GUITexture>().HitTest(position))
                return element.name.Substring("GUI_".Length);
        }
        return "none";
    }

    protected virtual void Update()
    {
        // With no touch the position is zero and the gesture is not a tap, so nothing is reported.
        string touchButton = CheckInput(m_input.GetCurrentPosition(), m_input.GetGestureType());
        if (touchButton != "none")
            m_menuManager.ChangeState(touchButton);
    }
}

/// <summary>
/// An element of a BaseMenu; its ratio offset is how far the screen's ratio moves it from its
/// base position.
/// </summary>
public class GuiElement : MonoBehaviour
{
    public bool isButton;
    public Vector2 ratioOffset;

    public Vector2 GetRatioOffset()
    {
        return ratioOffset;
    }
}

public class Button
{
    public enum ButtonType
    {
        OneImage,
        TwoStatesImage
    }
}

/// <summary>
/// A BaseMenu button with two pictures; each tap on it shows the other one.
/// </summary>
public class TwoStatesImage : MonoBehaviour
{
    Texture m_mainTexture;
    Texture m_secondTexture;
    GUITexture m_guiTexture;
    InputInterface m_touchManager;
    bool m_second;

    /// <summary>
    /// Must run after the MainTexture child exists, since the GUITexture is found through it.
    /// </summary>
    public void Init(string mainTexture, string secondTexture, InputInterface touchManager)
    {
        m_guiTexture = transform.Find("MainTexture").GetComponent<GUITexture>();
        m_mainTexture = TextureLibrary.GetTexture(mainTexture);
        m_secondTexture = TextureLibrary.GetTexture(secondTexture);
        m_touchManager = touchManager;
    }

    // true muestra la segunda imagen.
    public void SetActive(bool second)
    {
        m_second = second;
        m_guiTexture.texture = second ? m_secondTexture : m_mainTexture;
    }

    public bool IsButtonMainState()
    {
        return !m_second;
    }

    void Update()
    {
        // The menu's CheckInput sees the same tap in the same frame, so a two-state button flips
        // its picture and also hands its name to MenuManager.
        if (m_touchManager.GetGestureType() == InputInterface.GestureType.Tap && m_guiTexture.HitTest(m_touchManager.GetCurrentPosition()))
            SetActive(!m_second);
    }
}

/// <summary>
/// Shows timed text notifications on a menu.
/// </summary>
public class NotificationManager : MonoBehaviour
{
    public enum NotificationType
    {
        TextMenu
    }

    GameObject m_menu;

    public NotificationManager Init(GameObject menu)
    {
        m_menu = menu;
        // Returns itself so creation and Init can be chained.
        return this;
    }

    // The text shows at the base-resolution position for the fade in, stay and fade out times.
    public void AddTextNotification(Vector2 position, Vector2 size, float fadeInTime, float stayTime, float fadeOutTime, string name, string text, NotificationType type)
    {
        GameObject notification = new GameObject(name);
        notification.transform.parent = m_menu.transform;
        GUIText guiText = notification.AddComponent<GUIText>();
        guiText.text = text;
        // The text sits at the centre of the scaled rectangle.
        guiText.pixelOffset = Utils.GetScaleForBanner(position, size, null).center;
        // The text is removed once the three times have passed in total: 0.3 + 2 + 0.3 removes it
        // after 2.6 s.
        StartCoroutine(RemoveNotification(notification, fadeInTime + stayTime + fadeOutTime));
    }

    IEnumerator RemoveNotification(GameObject notification, float time)
    {
        // The frame time is taken off before each test. With a total of zero or less, the loop
        // never yields and Destroy is called as soon as the coroutine starts.
        while ((time -= Time.deltaTime) > 0)
            yield return null;
        Destroy(notification);
    }
}

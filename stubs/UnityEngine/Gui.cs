// Stand-in for the engine's GUI layer (not the engine): GUITexture and GUIText placed as the engine
// places them (viewport position times screen size, plus pixel offsets), and immediate-mode GUI
// calls, which draw nothing but are recorded so the player can list them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        /// <summary>Viewport position times screen size, less half the scaled size, plus pixelInset.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position, s = transform.localScale;
            return new Rect(p.x * Screen.width - s.x * Screen.width / 2f + pixelInset.x,
                            p.y * Screen.height - s.y * Screen.height / 2f + pixelInset.y,
                            s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public Vector2 pixelOffset;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public int fontSize;
        public Color color = Color.white;
        public Font font;

        /// <summary>Where the text is drawn: viewport position times screen size plus pixelOffset.</summary>
        public Vector2 GetScreenPosition()
        {
            Vector3 p = transform.position;
            return new Vector2(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y);
        }
    }

    public static class GUI
    {
        /// <summary>This frame's GUI calls, as "Kind: text".</summary>
        public static readonly List<string> records = new List<string>();

        public static void Label(Rect position, string text) { records.Add("Label: " + text); }
        public static void Box(Rect position, string text) { records.Add("Box: " + text); }
        public static float HorizontalSlider(Rect position, float value, float left, float right) { return value; }
        public static float VerticalSlider(Rect position, float value, float top, float bottom) { return value; }
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }
}

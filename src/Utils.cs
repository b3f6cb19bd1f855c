using UnityEngine;

/// <summary>
/// Screen helpers for layouts given at the base resolution (640x960, y down from the top).
/// </summary>
public static class Utils
{
    // Alto entre ancho de la pantalla.
    public static float GetScreenRatio()
    {
        return (float)Screen.height / Screen.width;
    }

    // Moves a base y by how much taller the screen is than the base ratio.
    public static Vector2 GetPositionInRatio(Vector2 position)
    {
        return new Vector2(position.x, position.y * GetScreenRatio() * Blackboard.BaseScreenRes.x / Blackboard.BaseScreenRes.y);
    }

    // Screen rectangle, y up from the bottom, of an element given at the base resolution by its
    // top-left corner and size.
    public static Rect GetScaleForBanner(Vector2 position, Vector2 size, GUITexture texture)
    {
        float scaleX = Screen.width / Blackboard.BaseScreenRes.x;
        float scaleY = Screen.height / Blackboard.BaseScreenRes.y;
        return new Rect(position.x * scaleX, Screen.height - (position.y + size.y) * scaleY, size.x * scaleX, size.y * scaleY);
    }
}

/// <summary>
/// Keeps each texture loaded once until the screen frees them.
/// </summary>
public static class TextureLibrary
{
    static System.Collections.Generic.Dictionary<string, Texture> m_textures = new System.Collections.Generic.Dictionary<string, Texture>();

    public static Texture GetTexture(string path)
    {
        Texture texture;
        if (!m_textures.TryGetValue(path, out texture))
        {
            texture = Resources.Load(path) as Texture;
            m_textures[path] = texture;
        }
        return texture;
    }

    public static void FreeTextures()
    {
        m_textures.Clear();
    }
}

/// <summary>
/// Texts by id in English and Spanish, read from Resources/Localization (id, English, Spanish,
/// separated by tabs).
/// </summary>
public static class LocalizationManager
{
    static System.Collections.Generic.Dictionary<int, string[]> m_texts;

    public static void SetLanguage(SystemLanguage language)
    {
        PlayerPrefs.SetInt(GameConfig.LanguageKey, language == SystemLanguage.English ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static string GetTextById(int id)
    {
        if (m_texts == null)
        {
            m_texts = new System.Collections.Generic.Dictionary<int, string[]>();
            foreach (string line in ((TextAsset)Resources.Load("Localization")).text.Split('\n'))
            {
                string[] fields = line.TrimEnd('\r').Split('\t');
                if (fields.Length == 3)
                    m_texts[int.Parse(fields[0])] = new string[] { fields[1], fields[2] };
            }
        }

        string[] texts;
        if (!m_texts.TryGetValue(id, out texts))
            return string.Empty;
        return GameConfig.GetLanguage() == 1 ? texts[0] : texts[1];
    }
}

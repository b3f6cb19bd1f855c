using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// One banner frame: its image, how long it shows (ms) and the link it opens.
/// </summary>
public class FrameData
{
    public string image;
    public float frameTime;
    public string link;
}

/// <summary>
/// A banner: position and size at the base resolution, and its frames by number.
/// </summary>
public class AdData
{
    public Vector2 position;
    public Vector2 size;
    public Dictionary<int, FrameData> frames = new Dictionary<int, FrameData>();
}

/// <summary>
/// Loads the banner data from the game's server, fetches each frame's image and hands the banner
/// to AdManager. With no answer the default banner stays.
/// </summary>
public class AdLoader : MonoBehaviour
{
    const string m_adsUrl = "http://app.gamestudio.example/ws/ads.php";
    const string m_group = "Footer";

    AdManager m_adManager;
    Dictionary<string, Texture2D> m_frames = new Dictionary<string, Texture2D>();

    public void Init(AdManager adManager)
    {
        m_adManager = adManager;
        StartCoroutine(LoadAds());
    }

    public Texture2D GetAdFrame(string group, string image)
    {
        Texture2D texture;
        m_frames.TryGetValue(group + "/" + image, out texture);
        return texture;
    }

    IEnumerator LoadAds()
    {
        WWW www = new WWW(m_adsUrl);
        while (!www.isDone)
            yield return null;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("ADS NOT LOADED: " + www.error);
            yield break;
        }

        Dictionary<string, object> ad = (Json.Deserialize(www.text) as Dictionary<string, object>)[m_group] as Dictionary<string, object>;
        AdData data = new AdData();
        data.position = ReadVector(ad["position"]);
        data.size = ReadVector(ad["size"]);
        List<object> frames = (List<object>)ad["frames"];
        for (int i = 0; i < frames.Count; i++)
        {
            Dictionary<string, object> frame = (Dictionary<string, object>)frames[i];
            FrameData frameData = new FrameData();
            frameData.image = (string)frame["image"];
            frameData.frameTime = System.Convert.ToSingle(frame["frameTime"]);
            frameData.link = (string)frame["link"];
            data.frames[i] = frameData;

            WWW image = new WWW(frameData.image);
            while (!image.isDone)
                yield return null;
            if (!string.IsNullOrEmpty(image.error) || image.texture == null)
            {
                Debug.Log("AD FRAME NOT LOADED: " + frameData.image);
                yield break;
            }
            m_frames[m_group + "/" + frameData.image] = image.texture;
        }

        m_adManager.SetAdsInfo(data);
    }

    static Vector2 ReadVector(object value)
    {
        List<object> pair = (List<object>)value;
        return new Vector2(System.Convert.ToSingle(pair[0]), System.Convert.ToSingle(pair[1]));
    }
}

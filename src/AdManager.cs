/*
 * Shows an animated banner ad and opens the link of the current frame when the banner is tapped.
 * Init builds the banner GameObject and an AdLoader, and loads a default banner picked by screen
 * ratio. While the state is Loading, Update shows that default banner. SetAdsInfo takes the loaded
 * AdData, builds one texture per frame and switches to Visible. From then on, UpdateAds counts
 * m_curTime down and ChangeTexture swaps frames, using each frame's own time for the next wait.
 * Init is expected to run before the first frame, because the Loading state reads the banner that
 * Init creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdManager : MonoBehaviour 
{
    GameObject m_adLoaderObject;
    AdLoader m_adLoader;
    /// <summary>
    /// Starts in Loading, so Update shows the default banner until SetAdsInfo or EnableAds sets
    /// Visible.
    /// </summary>
    AdsState m_state = AdsState.Loading;
    bool m_visible = false;
    AdData m_curAdData;

	GameObject m_banner;
	GUITexture m_bannerGUITexture;
    List<Texture2D> m_bannerTextures = new List<Texture2D>();
    List<Texture2D> m_defaultBannerTextures = new List<Texture2D>();
	/// <summary>
	/// Countdown in seconds until the next frame swap; m_changeTime is the value it is reset to
	/// before a frame's own time replaces it.
	/// </summary>
	float m_curTime;
    float m_changeTime = 0.5f;
    int m_totalFrames = 0;
    int m_curFrame = 0;

    /// <summary>
    /// Running average of frame time, used to keep the animation moving on frames where
    /// Time.deltaTime is 0.
    /// </summary>
    float m_lastDeltaTime = 0f;

    /// <summary>
    /// Screen rectangle that both sizes the banner as its pixelInset and serves as the tap hit area
    /// in UpdateInput.
    /// </summary>
    Rect m_adSize;

    InputInterface m_touchManager;

    #region PUBLIC FUNCTIONS

    public enum AdsState
    {
        Loading = 1,
        Visible,
        Hidden
    }

    /// <summary>
    /// inits ad manager, and starts loading ads
    /// </summary>
    /// <param name="touchManager">Input used to detect taps on the banner</param>
    public void Init(InputInterface touchManager)
    {
        m_touchManager = touchManager;

        //creates banner
		m_banner = new GameObject();
		m_banner.name = "AdBanner";
		m_banner.AddComponent<GUITexture>();
		m_bannerGUITexture = m_banner.GetComponent<GUITexture>();

        //creates ad loader
        m_adLoaderObject = new GameObject();
        m_adLoaderObject.name = "AdLoader";
        m_adLoaderObject.AddComponent<AdLoader>();
        m_adLoaderObject.GetComponent<AdLoader>().Init(this);
        m_adLoader = m_adLoaderObject.GetComponent<AdLoader>();

        // The first frame swap comes 0.5 s after the ads start updating.
        m_curTime = m_changeTime;

        m_lastDeltaTime = Time.deltaTime;

        LoadDefaultBanners();
    }

    public void EnableAds()
    {
        m_visible = true;
        m_state = AdsState.Visible;
        m_banner.SetActive(true);
    }

    public void DisableAds()
    {
        m_visible = false;
        m_state = AdsState.Hidden;
		// A zero countdown makes the first UpdateAds after EnableAds go negative at once and swap
		// the frame straight away.
		m_curTime = 0f;
        m_banner.SetActive(false);
    }

    //update loop
    void Update()
    {
        if (m_state == AdsState.Visible)
        {
            UpdateAds();
            UpdateInput();
        }
        else if (m_state == AdsState.Loading)
        {
            UpdateDefaultAds();
        }
    }
    #endregion


    #region PRIVATE FUNCTIONS

    void UpdateAds()
    {
        //FIX PARA ANIMACION
        if (Time.deltaTime == 0)
        {
            // Time.deltaTime is 0 when Time.timeScale is 0, so the averaged frame time stands in
            // and the banner keeps animating while the game is paused.
            m_curTime -= m_lastDeltaTime;
        }
        else
        {
            m_curTime -= Time.deltaTime;
            // Averages the new delta with the old one; for example, 0.04 and 0.02 give 0.03.
            m_lastDeltaTime = (Time.deltaTime + m_lastDeltaTime)*0.5f;
        }
		
        //animation ended
		if (m_curTime < 0f)
		{
			// The 0.5 s reset only holds when no ad textures exist; otherwise ChangeTexture
			// overwrites it with the frame's own time.
			m_curTime = m_changeTime;
			ChangeTexture();
		}
    }

    void UpdateDefaultAds()
    {
        // Returns once any texture is set, so the default banner is assigned only once.
        if (m_bannerGUITexture.texture)
        {
            return;
        }

        m_bannerGUITexture.texture = m_defaultBannerTextures[0];

        // BANNER
        m_banner.GetComponent<GUITexture>().texture = m_defaultBannerTextures[0];
        // Places the default banner with a fixed (0, 860) position and the banner size through
        // Utils.GetScaleForBanner.
        Rect pixelInsetRect = Utils.GetScaleForBanner(new Vector2(0f, 860f), Blackboard.BannerSize, m_banner.GetComponent<GUITexture>());
        m_banner.GetComponent<GUITexture>().pixelInset = pixelInsetRect;
        // With a zero scale, the pixelInset alone sets the on-screen size of a GUITexture.
        m_banner.transform.localScale = Vector3.zero;
    }

    void ChangeTexture()
    {
        //NO HAY ADS POR CARGAR, PONEMOS LO DE POR DEFECTO
        if (m_bannerTextures.Count == 0)
        {
            UpdateDefaultAds();
            return;
        }

        // The frame shown is m_curFrame, so a tap opens that frame's link.
        m_curFrame++;
        // Wraps around; with 3 frames the order is 0, 1, 2, 0.
        if (m_curFrame >= m_totalFrames)
            m_curFrame = 0;
        m_bannerGUITexture.texture = m_bannerTextures[m_curFrame];
        // frameTime is in milliseconds; 250 becomes 0.25 s. The texture list index and the frames
        // key are treated as the same frame number.
        m_curTime = m_curAdData.frames[m_curFrame].frameTime / 1000f;
    }

    #endregion

    public void SetAdsInfo(AdData data)
    {
        m_curAdData = data;

        CreateBanner();

		m_state = AdsState.Visible;
    }

    void CreateBanner()
    {
		// BANNER
		foreach (FrameData data in m_curAdData.frames.Values)
        {
            // Each frame's image is fetched from the AdLoader under the "Footer" group, in the
            // enumeration order of frames.Values.
            Texture2D frameTexture = m_adLoader.GetAdFrame("Footer", data.image);
            m_bannerTextures.Add(frameTexture);
        }

        // ChangeTexture wraps m_curFrame on this count.
        m_totalFrames = m_bannerTextures.Count;

        m_banner.transform.localScale = Vector3.zero;
        m_banner.GetComponent<GUITexture>().texture = m_bannerTextures[0];
        m_curTime = m_curAdData.frames[0].frameTime / 1000f;

        // For GUI elements, z sets the draw order among them.
        m_banner.transform.position = new Vector3(0, 0, 10);

        // Stored so that the tap test in UpdateInput uses the same rectangle the banner is drawn
        // in.
        m_adSize = Utils.GetScaleForBanner(m_curAdData.position, m_curAdData.size, m_banner.GetComponent<GUITexture>());
        m_banner.GetComponent<GUITexture>().pixelInset = m_adSize;

    }

    void LoadDefaultBanners()
    {
        // Picks a suffix by ratio: at most 0.564 gives "0916", at least 0.75 gives "0304",
        // anything between gives "0203"; for example, 0.6 loads "valbeza1_0203".
        string bannerPath = "valbeza1_";
        float ratio = Blackboard.Ratio;
        if (ratio <= 0.564f)
        {
            bannerPath += "0916";
        }
        else
        {
            if (ratio >= 0.75f)
            {
                bannerPath += "0304";
            }
            else
            {
                bannerPath += "0203";
            }
        }

        m_defaultBannerTextures.Add(Resources.Load("UI/Textures/Banners/" + bannerPath) as Texture2D);
    }

    void UpdateInput()
    {
        // Only taps count, and the touch position is compared directly with m_adSize, so both
        // must be in the same screen coordinates.
        InputInterface.GestureType gestureType = m_touchManager.GetGestureType();
        if (gestureType == InputInterface.GestureType.Tap)
        {
            Vector2 initTapPosition = m_touchManager.GetCurrentPosition();

            if (m_adSize.Contains(initTapPosition))
            {
                // Set before the event is added, because the Publicidad URL built in BIInterface
                // reads LastAdUrlOpened.
                Blackboard.LastAdUrlOpened = m_curAdData.frames[m_curFrame].link;
                BIInterface.AddBIEvent(BIInterface.EventType.Publicidad, Blackboard.GetPlatform(), 9999, Blackboard.GetMatchId(), Court.GetGameMode());

                Application.OpenURL(m_curAdData.frames[m_curFrame].link);
            }
        }
    }

}

using UnityEngine;
using Xunit;

public class AdTests : Scene
{
    static GUITexture Banner() { return Find("AdBanner").GetComponent<GUITexture>(); }

    static void StartAds()
    {
        Blackboard.Ratio = (float)Screen.width / Screen.height;
        InputInterface input = new GameObject("InputInterface").AddComponent<InputInterface>();
        new GameObject("AdManager").AddComponent<AdManager>().Init(input);
        Frames();
    }

    [Fact]
    public void TheBannerCyclesItsFramesByTheirTimesAndATapOpensTheShownFrame()
    {
        Server();
        StartAds();
        // The frames arrive over HTTP, so this waits in real time. After that, each Frames(30)
        // moves game time on by one second at the default 1/30 s step.
        FramesUntil(() => Banner().texture.name.EndsWith("frame1.png"));
        Frames(30);
        Assert.EndsWith("frame1.png", Banner().texture.name);
        Frames(30);
        Assert.EndsWith("frame2.png", Banner().texture.name);

        // The touch is pressed for one frame and released on the next, at a point inside the
        // banner's top strip.
        Engine.Touch(new Vector2(320, 50), true);
        Frames();
        Engine.Touch(new Vector2(320, 50), false);
        Frames();
        Assert.Equal("http://www.leaguespace.example/promo2", Blackboard.LastAdUrlOpened);
        Assert.Contains("OpenURL: http://www.leaguespace.example/promo2", m_log.ToString());

        Frames(30);
        Assert.EndsWith("frame1.png", Banner().texture.name);
    }

    [Fact]
    public void WithNoServerTheDefaultBannerStays()
    {
        ServerStopped();
        StartAds();
        FramesUntil(() => m_log.ToString().Contains("ADS NOT LOADED"));
        Frames(60);
        Assert.Equal("valbeza1_0203", Banner().texture.name);
        Assert.Equal(new Rect(0, 0, 640, 100).ToString(), Banner().GetScreenRect().ToString());
    }
}

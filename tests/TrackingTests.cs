/*
 * Tests drive a BIManager by passing event URLs to SendBIEvent, then count the requests recorded
 * in GameServer.Received whose path holds the test's own device segment. Some tests pre-fill
 * PlayerPrefs keys "BIEvent#n" before calling Manager(), so the new manager finds stored events
 * alongside the ones sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackingTests : Scene
{
    static int s_event;

    /// <summary>A Login event URL of this test's device, dated by a counter.</summary>
    static string LoginUrl(string device)
    {
        // The ten-digit prefix plus the four-digit counter make a fourteen-digit stamp, so the
        // first call ends in 0001 and no two URLs are equal.
        return "http://biservices.example/g00001/" + device + "/e00001/f00004/p00003/99999/2026010100" + (++s_event).ToString("0000") + "/";
    }

    static int Received(string device)
    {
        // Slashes on both sides keep "/saved/" from matching another device name that merely
        // contains it.
        lock (GameServer.Received)
            return GameServer.Received.Count(u => u.Contains("/" + device + "/"));
    }

    static BIManager Manager()
    {
        BIManager manager = new GameObject("Manager").AddComponent<BIManager>();
        // Init is called by hand after AddComponent, and the manager is used only after it.
        manager.Init();
        return manager;
    }

    static void Send(BIManager manager, string url)
    {
        manager.SendBIEvent(url);
        // Frames() after each send gives the manager frames to act on the event.
        Frames();
    }

    [Fact]
    public void NothingIsSentUntilTwoEventsWait()
    {
        Server();
        BIManager manager = Manager();
        Send(manager, LoginUrl("batch"));
        // This condition should stay false, so the assertion below checks that the wait ended with
        // nothing received.
        FramesUntil(() => Received("batch") > 0);
        Assert.Equal(0, Received("batch"));
        Send(manager, LoginUrl("batch"));
        FramesUntil(() => Received("batch") == 2);
        Assert.Equal(2, Received("batch"));
    }

    [Fact]
    public void AFailedSendIsRetriedInALaterRound()
    {
        BIManager manager = Manager();
        Server();
        ServerStopped();
        Send(manager, LoginUrl("retry"));
        Send(manager, LoginUrl("retry"));
        // Split returns three pieces when the error text appears twice, once per failed attempt.
        FramesUntil(() => m_log.ToString().Split("ERROR EN LA LLAMADA").Length == 3);
        Server();
        Send(manager, LoginUrl("retry"));
        FramesUntil(() => Received("retry") == 3);
        Assert.Equal(3, Received("retry"));
    }

    [Fact]
    public void EventsOfOneFrameOrOneSecondAreAllKept()
    {
        Server();
        BIManager manager = Manager();
        manager.SendBIEvent(LoginUrl("frame"));
        manager.SendBIEvent(LoginUrl("frame"));
        FramesUntil(() => Received("frame") == 2);
        Assert.Equal(2, Received("frame"));

        string sameSecond = LoginUrl("second");
        // Two stored copies of one URL plus one new event should arrive as three, so duplicates
        // are not merged.
        PlayerPrefs.SetString("BIEvent#0", sameSecond);
        PlayerPrefs.SetString("BIEvent#1", sameSecond);
        Send(Manager(), LoginUrl("second"));
        FramesUntil(() => Received("second") == 3);
        Assert.Equal(3, Received("second"));
    }

    [Fact]
    public void UnsentEventsAreSavedAndReloaded()
    {
        Server();
        BIManager manager = Manager();
        Send(manager, LoginUrl("saved"));
        manager.SaveEventsToMemory();
        Restart();

        BIManager reloaded = Manager();
        // Assumes the new manager removed the saved key when it reloaded it.
        Assert.False(PlayerPrefs.HasKey("BIEvent#0"));
        Send(reloaded, LoginUrl("saved"));
        FramesUntil(() => Received("saved") == 2);
        Assert.Equal(2, Received("saved"));
    }

    [Fact]
    public void ARoundSendsTenAtMost()
    {
        Server();
        for (int i = 0; i < 12; i++)
            PlayerPrefs.SetString("BIEvent#" + i, LoginUrl("ten"));
        Send(Manager(), LoginUrl("ten"));
        FramesUntil(() => Received("ten") == 10);
        Frames(10);
        Assert.Equal(10, Received("ten"));
    }

    [Fact]
    public void EachEventTypeReadsItsOwnDate()
    {
        BIManager manager = Manager();
        string head = "http://biservices.example/g00001/dev/";
        // Each event code puts the date in a different path position.
        Assert.Equal("20260101120000", manager.GetDateFromEventUrl(head + "e00008/f00004/p00003/99999/20260101120000/"));
        Assert.Equal("20260101120001", manager.GetDateFromEventUrl(head + "e00002/f00004/p00003/99999/id99999/20260101120001/"));
        Assert.Equal("20260101120003", manager.GetDateFromEventUrl(head + "e00010/f00004/p00003/99999/m00003/SI/20260101120003/1/9999/"));

        Blackboard.LastAdUrlOpened = "http://ads.example/a/b";
        BIInterface.AddBIEvent(BIInterface.EventType.Publicidad, BIInterface.PlatformEvent.android);
        BIInterface.SaveEventsToDisk();
        // Scans keys 0 to 99 for the ad event; First throws if none is found.
        string ad = Enumerable.Range(0, 100).Select(i => PlayerPrefs.GetString("BIEvent#" + i)).First(u => u.Contains("/e00006/"));
        Assert.Matches("^[0-9]{14}$", manager.GetDateFromEventUrl(ad));
    }
}

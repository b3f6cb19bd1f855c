/*
 * Exercises small helper behaviours in bare scenes by stepping frames with chosen time steps. The
 * camera shake moves only x and z, stays within its intensity and stops once its time is up. The
 * fire follows an offset marker on the ball and is shown or hidden with the ball's renderer. The
 * overlay keeps messages for their lifetime and reads subscribed values again on each frame. The
 * animation clip lookup and the Blackboard match counter and torque ranges are checked as well.
 */
using UnityEngine;
using Xunit;

public class HelperTests : Scene
{
    [Fact]
    public void CameraShakesWithinItsIntensityThenStaysStill()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.localPosition = new Vector3(0, 5, -10);
        new GameObject("Shake").AddComponent<CameraShake>().Init(0.3f, 0.2f);
        // Six frames of 0.05 s make 0.3 s, the duration passed to Init. Every offset must stay
        // within the 0.2 intensity, and y must not move at all.
        for (int i = 0; i < 6; i++)
        {
            Frames(1, 0.05f);
            Vector3 offset = camera.transform.localPosition - new Vector3(0, 5, -10);
            Assert.InRange(offset.x, -0.2f, 0.2f);
            Assert.InRange(offset.z, -0.2f, 0.2f);
            Assert.Equal(0f, offset.y);
        }
        // Two more frames bring the total to 0.4 s, past the end of the shake, so the next five
        // frames must leave the camera where it is.
        Frames(2, 0.05f);
        Vector3 still = camera.transform.localPosition;
        Frames(5, 0.05f);
        Assert.Equal(still, camera.transform.localPosition);
    }

    [Fact]
    public void CameraMovedByOthersShakesAroundItsNewPlace()
    {
        GameObject camera = new GameObject("Main Camera");
        new GameObject("Shake").AddComponent<CameraShake>().Init(1f, 0.1f);
        Frames();
        // The camera is moved after the shake has started, and the next frame must keep it within
        // 0.1 of the new place and not pull it back to the old one.
        camera.transform.localPosition = new Vector3(3, 0, 3);
        Frames();
        Vector3 offset = camera.transform.localPosition - new Vector3(3, 0, 3);
        Assert.InRange(offset.x, -0.1f, 0.1f);
        Assert.InRange(offset.z, -0.1f, 0.1f);
    }

    [Fact]
    public void FireFollowsTheBallAndHidesWithIt()
    {
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Renderer>();
        GameObject dummyFire = new GameObject("DummyFire");
        // The parent is set before localPosition, so the offset (0.1, 0.5, 0.2) is relative to the
        // ball. With the ball at (1, 2, 3) the marker is at (1.1, 2.5, 3.2). The fire takes x and
        // z from it, and for y it takes the ball's y plus Blackboard.fireBallPos.y.
        dummyFire.transform.parent = ball.transform;
        dummyFire.transform.localPosition = new Vector3(0.1f, 0.5f, 0.2f);
        GameObject fire = new GameObject("Fire");
        fire.AddComponent<Renderer>();
        fire.AddComponent<FireBall>().Init(ball);

        ball.transform.position = new Vector3(1, 2, 3);
        Frames();
        Assert.True(fire.renderer.enabled);
        Assert.Equal(new Vector3(1.1f, 2 + Blackboard.fireBallPos.y, 3.2f), fire.transform.position);

        ball.renderer.enabled = false;
        Frames();
        Assert.False(fire.renderer.enabled);
        ball.renderer.enabled = true;
        Frames();
        Assert.True(fire.renderer.enabled);
    }

    [Fact]
    public void OverlayShowsMessagesUntilTheyExpireAndSubscribedValues()
    {
        int score = 3;
        // The message lasts 0.2 s. It is shown after the first 0.1 s frame and gone after two more
        // frames, at 0.3 s.
        DebugOSD.Instance.AddMessage("Perfect shot!", 0.2f);
        DebugOSD.Instance.Subscribe("Score", () => score.ToString());
        Frames(1, 0.1f);
        Assert.Contains("Label: Perfect shot!", GUI.records);
        Assert.Contains("Label: Score: 3", GUI.records);
        score = 4;
        Frames(2, 0.1f);
        Assert.DoesNotContain("Label: Perfect shot!", GUI.records);
        Assert.Contains("Label: Score: 4", GUI.records);
        DebugOSD.Instance.UnSubscribe("Score");
        Frames();
        // With the message expired and the only subscription removed, nothing at all is drawn.
        Assert.Empty(GUI.records);
    }

    [Fact]
    public void ClipsAreFoundByKeyAndAnUnknownKeyGivesNull()
    {
        AnimationLibrary.Init();
        // Keys and clip names can differ, and "Idle" is not a key even though "Iddle" is.
        Assert.Equal("IdlePelotaCarrito", AnimationLibrary.GetAnimationClip("Iddle").name);
        Assert.Equal("Andar02", AnimationLibrary.GetAnimationClip("AndarAlto").name);
        Assert.Equal("redEntra2", AnimationLibrary.GetAnimationClip("redEntra2").name);
        Assert.Null(AnimationLibrary.GetAnimationClip("Idle"));
    }

    [Fact]
    public void MatchIdCountsUpAndTorqueStaysInItsRanges()
    {
        Assert.Equal(0f, Blackboard.GetMatchId());
        Blackboard.AddNewMatch();
        Blackboard.AddNewMatch();
        // Saving before Restart means the count of 2 is read back from the prefs file and not
        // taken from memory.
        PlayerPrefs.Save();
        Restart();
        Assert.Equal(2f, Blackboard.GetMatchId());
        // The torque is random, so fifty draws are checked against each range.
        for (int i = 0; i < 50; i++)
        {
            Vector3 torque = Blackboard.GetBallTorque();
            Assert.InRange(torque.x, -35f, -15f);
            Assert.InRange(torque.y, -4f, 4f);
            Assert.InRange(torque.z, -4f, 4f);
        }
    }
}

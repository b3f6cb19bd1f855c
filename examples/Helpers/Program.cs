// Example: does the part of the match code (absent from this build) that calls the in-game
// helpers: a camera shake, the fire effect on the ball, the debug overlay, the animation clips and
// the match counter; then pumps frames through the engine stand-in and prints what changed.
using System;
using UnityEngine;

static class Example
{
    static void Main()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.localPosition = new Vector3(0, 5, -10);
        GameObject ball = new GameObject("Ball");
        ball.AddComponent<Renderer>();
        GameObject dummyFire = new GameObject("DummyFire");
        dummyFire.transform.parent = ball.transform;
        dummyFire.transform.localPosition = new Vector3(0.1f, 0, 0.2f);

        new GameObject("CameraShake").AddComponent<CameraShake>().Init(0.3f, 0.2f);
        GameObject fire = new GameObject("FireBall");
        fire.AddComponent<Renderer>();
        fire.AddComponent<FireBall>().Init(ball);
        DebugOSD.Instance.AddMessage("Perfect shot!", 0.4f);
        DebugOSD.Instance.Subscribe("Ball y", () => ball.transform.position.y.ToString("0.00"));

        AnimationLibrary.Init();
        foreach (string key in new[] { "Iddle", "TiroAlto", "redFalla", "Unknown" })
        {
            AnimationClip clip = AnimationLibrary.GetAnimationClip(key);
            Console.WriteLine("clip {0}: {1}", key, clip ? clip.name : "null");
        }

        Blackboard.AddNewMatch();
        Console.WriteLine("match id {0}, ball torque {1}", Blackboard.GetMatchId(), Blackboard.GetBallTorque());

        for (int frame = 1; frame <= 12; frame++)
        {
            ball.transform.position = ball.transform.position + new Vector3(0.5f, 0.25f, 0);
            ball.renderer.enabled = frame != 10 && frame != 11;
            Engine.Step(0.05f);
            Console.WriteLine("frame {0}: camera {1}, fire {2} {3}, overlay [{4}]", frame, camera.transform.localPosition,
                fire.renderer.enabled ? "shown at" : "hidden at", fire.transform.position, string.Join("; ", GUI.records));
        }
        Engine.Quit();
    }
}

/*
 * Covers the level hazards and helper behaviours with small scenes built through the Scenes
 * helpers. Each test creates its objects inside the Scene lambda and keeps references in locals
 * the lambda assigns. It then advances the engine by single frames or by seconds and checks
 * position, velocity, audio, animation or destruction at chosen moments. Timings are usually
 * bracketed by running just short of a threshold, asserting, and then running just past it.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class LevelTests : Base
{
    [Fact]
    public void PlayerDeathHidesThePlayerAndRebuildsTheLevel()
    {
        // Assigned only when Scene runs the lambda, so the Step below is what makes it usable.
        GameObject player = null;
        Scene(() => player = Player(0, 0));
        Engine.Step();
        var death = player.GetComponent<playerDeath>();
        // The death coroutine is started by hand rather than through a collision, so its timeline
        // begins on this frame.
        death.StartCoroutine(death.doDeath());
        var sparks = GameObject.Find("Sparks");
        Assert.Null(player.transform.Find("LightTarget"));
        Near(0.5f, sparks.transform.position.y);
        // The three checks are joined with ||, so the assertion fails if any one of collider,
        // gravity or root renderer is still on.
        Assert.False(player.transform.collider.enabled || player.rigidbody.useGravity || player.transform.Find("Root").renderer.enabled);
        Engine.Run(0.5f);
        Assert.Equal(0, sparks.particleEmitter.maxEmission);
        // Brackets the destruction: 0.5 + 1.48 = 1.98 s after the start the component still
        // exists, and 0.02 s later it is gone. Unity's overloaded == reports a destroyed object as
        // null, which is why == null is tested and not Assert.Null.
        Engine.Run(1.48f);
        Assert.False(death == null);
        Engine.Run(0.02f);
        Assert.True(death == null);
        // After the rebuild an object tagged Player exists again.
        Assert.NotNull(GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void SawLaysRailsFollowsWaypointsAndKills()
    {
        Saw saw = null;
        Scene(() =>
        {
            saw = Obj("Saw", 0, 0, typeof(BoxCollider), typeof(AudioSource)).AddComponent<Saw>();
            // Waypoints (0,0), (3,0) and (3,4) give legs of length 3 and 4 and a closing leg of
            // length 5 back to the start, which is why three rails are expected below.
            saw.waypoint = new[] { Obj("a", 0, 0).transform, Obj("b", 3, 0).transform, Obj("c", 3, 4).transform };
            saw.cylinderPrefab = Engine.Prefab(Tagged("rail", Obj("Rail", 0, 0, typeof(Renderer))));
            Child(saw.gameObject, "Blade", 0, 0, typeof(sawRotate));
            Player(3, 3.5f);
        });
        Engine.Step();
        var rails = GameObject.FindGameObjectsWithTag("rail");
        Assert.Equal(3, rails.Length);
        // The first rail sits at the midpoint of the 3-long leg, its y scale is half that length
        // (1.5), and its rotation turns local up onto the leg's direction, world right.
        Assert.Equal(new Vector3(1.5f, 0, 0), rails[0].transform.position);
        Assert.Equal(new Vector3(0.06f, 1.5f, 0.06f), rails[0].transform.localScale);
        Assert.Equal(Vector3.right, rails[0].transform.rotation * Vector3.up);
        // Expected texture scale 5 / 2 / 1.5 ≈ 1.67: half of the 5-long closing leg is 2.5, and
        // that is divided by 1.5.
        Near(5 / 2f / 1.5f, rails[2].renderer.material.GetTextureScale("_MainTex").y);
        Engine.Run(0.98f);
        Near(0.7f, saw.audio.volume);
        Near(210, saw.transform.Find("Blade").localRotation.eulerAngles.z);
        // After 0.98 + 3.5 = 4.48 s the saw is near (3, 1.4) on the second leg, still short of the
        // player at (3, 3.5). The player is killed within the next 1.2 s.
        Engine.Run(3.5f);
        Assert.Equal(3, saw.transform.position.x, 1);
        Assert.Equal(1.4, saw.transform.position.y, 1);
        Assert.True(GameObject.FindWithTag("Player").transform.Find("Root").renderer.enabled);
        Engine.Run(1.2f);
        Assert.False(GameObject.FindWithTag("Player").transform.Find("Root").renderer.enabled);
    }

    [Fact]
    public void CrusherRisesHoldsDropsAndKills()
    {
        Transform crusher = null;
        Scene(() => crusher = Obj("Crusher", 0, 0, typeof(BoxCollider), typeof(crushermovement)).transform);
        // Expected path: 1.5 after 1 s and 3 at 7 s, then down to 0 within 0.2 s. It holds at 0
        // through the next 1.2 s and is back at 3 after a further 2.1 s.
        Engine.Run(1);
        Near(1.5f, crusher.position.y);
        Engine.Run(6);
        Near(3, crusher.position.y);
        Engine.Run(0.2f);
        Near(0, crusher.position.y);
        Engine.Run(1.2f);
        Near(0, crusher.position.y);
        Engine.Run(2.1f);
        Near(3, crusher.position.y);
        // A player placed at the crusher's raised position is expected to be marked for death
        // within two frames.
        var death = Player(0, 3).GetComponent<playerDeath>();
        Engine.Step(2);
        Assert.True(death.doDeathBool);
    }

    [Fact]
    public void PusherFiresThePlayerAlongItsParentsDownAxisWhileDropping()
    {
        puttare pusher = null;
        GameObject player = null;
        Scene(() =>
        {
            var parent = Obj("Pusher", 0, 0);
            // Rotating the parent 90° about z turns its local down axis (0,-1) into world +x,
            // which is the direction of the 1000-unit launch velocity checked below.
            parent.transform.rotation = Quaternion.Euler(0, 0, 90);
            pusher = Child(parent, "Plate", 0, 0, typeof(BoxCollider), typeof(AudioSource)).AddComponent<puttare>();
            pusher.StartDelay = 1;
            player = Body("Player", -2.5f, 0);
        });
        Engine.Run(7.9f);
        // With StartDelay 1, at 7.9 s the plate is still drawn back to x -3 along the parent's up
        // axis. The player at x -2.5 has not been touched and no sound plays.
        Near(-3, pusher.transform.position.x);
        Assert.False(pusher.audio.isPlaying);
        Assert.Equal(Vector3.zero, player.rigidbody.velocity);
        // The drop happens between 7.9 and 8.1 s, sets the launch velocity and starts the audio.
        // By 9.1 s the plate is back at x 0.
        Engine.Run(0.2f);
        Assert.True(pusher.audio.isPlaying);
        Near(new Vector3(1000, 0, 0), player.rigidbody.velocity);
        Engine.Run(1);
        Near(0, pusher.transform.position.x);
    }

    [Fact]
    public void ManualPusherCrushesAndFlingsThePlayer()
    {
        Transform plate = null;
        GameObject player = null;
        Scene(() =>
        {
            var parent = Obj("Pusher", 0, 0);
            parent.transform.rotation = Quaternion.Euler(0, 0, 90);
            plate = Child(parent, "Plate", 0, 0, typeof(BoxCollider), typeof(manuellputtare)).transform;
            player = Body("Player", 0, 0);
        });
        Engine.Run(0.1f);
        Assert.Equal(Vector3.zero, player.rigidbody.velocity);
        // The fling lands between 0.1 and 0.14 s, and by 0.4 s the plate has reached x 3 along the
        // rotated down axis.
        Engine.Run(0.04f);
        Near(new Vector3(1000, 0, 0), player.rigidbody.velocity);
        Engine.Run(0.26f);
        Near(3, plate.position.x);
        // It rises at once, 1.5 units a second.
        Engine.Run(0.1f);
        Near(2.85f, plate.position.x);
        // From 2.85 at 1.5 units a second the plate needs 1.9 s to reach 0, so after 2.44 s it is
        // resting at 0.
        Engine.Run(2.44f);
        Near(0, plate.position.x);
    }

    [Fact]
    public void PlummetPlaysAndKillsOnlyThePlayer()
    {
        AudioSource pit = null;
        GameObject player = null;
        Scene(() =>
        {
            pit = Obj("Pit", 0, 0, typeof(BoxCollider), typeof(AudioSource), typeof(plummet)).transform.audio;
            // The crate overlaps the pit from the start and the player starts 3 units away, so two
            // frames without sound show that neither one sets it off.
            Body("Crate", 0, 0);
            player = Player(3, 0);
        });
        Engine.Step(2);
        Assert.False(pit.isPlaying);
        // Moving the player into the pit is expected to start the sound and mark the death in a
        // single frame.
        player.transform.position = Vector3.zero;
        Engine.Step();
        Assert.True(pit.isPlaying);
        Assert.True(player.GetComponent<playerDeath>().doDeathBool);
    }

    [Fact]
    public void MaxVelCapsSpeedAndKeepsDirection()
    {
        Rigidbody body = null;
        Scene(() =>
        {
            var cap = Obj("Ball", 0, 0).AddComponent<maxVel>();
            cap.maxVelocity = 2;
            body = cap.rigidbody;
        });
        // Magnitude √2 ≈ 1.41 is under the cap of 2, so the velocity is left exactly as it is.
        body.velocity = new Vector3(1, 1, 0);
        Engine.Step();
        Assert.Equal(new Vector3(1, 1, 0), body.velocity);
        // Magnitude 5 exceeds the cap, so the velocity is scaled by 2 / 5 to (1.2, 0, -1.6),
        // keeping its direction.
        body.velocity = new Vector3(3, 0, -4);
        Engine.Step();
        Assert.Equal(new Vector3(1.2f, 0, -1.6f), body.velocity);
    }

    [Fact]
    public void PlayerStartFlickersThenGoesAfterTimeOrWhenThePlayerLeaves()
    {
        GameObject start = null, player = null;
        Scene(() =>
        {
            player = Tagged("Player", Obj("Player", 0, 0));
            start = Obj("Start", 0, 0, typeof(playerStart));
            Child(start, "Lightning Emitter", 0, 0);
        });
        // Watch is required to report both a positive on count and a positive off count for the
        // emitter over 3.48 s. The start object must still exist at that point and must be gone
        // 0.04 s later.
        var (on, off) = Watch(start.transform.Find("Lightning Emitter").gameObject, 3.48f);
        Assert.True(on > 0 && off > 0 && start != null);
        Engine.Run(0.04f);
        Assert.True(start == null);
        // Reloading runs the Scene lambda again, which rebinds start and player to fresh objects.
        // That is why start is non-null again after being destroyed.
        Engine.Load(0);
        Engine.Step();
        Assert.True(start != null);
        // Moving the player 4.1 units away removes the start object on the next frame, long before
        // its timer would.
        player.transform.position = new Vector3(4.1f, 0, 0);
        Engine.Step();
        Assert.True(start == null);
    }

    [Fact]
    public void IdleWaveGoesFromBirthToIdleWinAndWave()
    {
        GameObject robot = null;
        Scene(() =>
        {
            robot = Obj("Robot", 0, 0, typeof(Rigidbody), typeof(idleWave));
            Clips(robot, "birth", "idle", "win", "wave");
        });
        var animation = robot.transform.animation;
        // Birth is still playing at 0.8 s, and by 0.84 s it has been replaced by idle.
        Engine.Run(0.8f);
        Assert.True(animation.IsPlaying("birth"));
        Engine.Run(0.04f);
        Assert.True(animation.IsPlaying("idle") && !animation.IsPlaying("birth"));
        // An upward velocity of 0.5 switches to win. The small velocity of 0.05 on each axis in
        // between separates the two rises.
        robot.rigidbody.velocity = new Vector3(0, 0.5f, 0);
        Engine.Run(1);
        Assert.True(animation.IsPlaying("win"));
        robot.rigidbody.velocity = new Vector3(0.05f, 0.05f, 0.05f);
        Engine.Step();
        // A second rise plays win again.
        robot.rigidbody.velocity = new Vector3(0, 0.5f, 0);
        Engine.Step();
        Assert.True(animation.IsPlaying("win"));
        robot.rigidbody.velocity = new Vector3(0.05f, 0.05f, 0.05f);
        Engine.Step();
        // With the body at rest, wave starts between 9.9 and 10 s of stillness.
        robot.rigidbody.velocity = Vector3.zero;
        Engine.Run(9.9f);
        Assert.False(animation.IsPlaying("wave"));
        Engine.Run(0.1f);
        Assert.True(animation.IsPlaying("wave"));
    }
}

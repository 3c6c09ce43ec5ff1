/*
 * Scene tests for effect and follower scripts. Each test builds a tiny scene through Scene, then
 * runs or steps the engine. It then checks texture offsets, vertex heights, light intensity,
 * active flags or positions against expected numbers. Captured locals are filled inside the build
 * lambda, because Scene runs that lambda while the level loads.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class EffectTests : Base
{
    [Fact]
    public void ScrollingTextureScrollsBackwardAndWraps()
    {
        Material material = null;
        Scene(() =>
        {
            var scroll = Obj("Belt", 0, 0, typeof(Renderer)).AddComponent<ScrollingTexture>();
            scroll.uvAnimationRate = new Vector2(0.3f, 0);
            material = scroll.renderer.material;
        });
        Engine.Run(1);
        Near(-0.3f, material.mainTextureOffset.x);
        Engine.Run(3);
        // The offset is checked again after three more seconds, so a plain running total would be
        // far outside the 0.01 tolerance of the expected value.
        Near(-0.198f, material.mainTextureOffset.x);
    }

    [Fact]
    public void TexturePannerPansWithTime()
    {
        Material material = null;
        Scene(() => material = Obj("Panel", 0, 0, typeof(Renderer), typeof(texturePanner)).transform.renderer.material);
        Engine.Run(6);
        Near(0.3f, material.mainTextureOffset.x);
        Near(0.2f, material.mainTextureOffset.y);
    }

    [Fact]
    public void GooRipplesFromTheRestShape()
    {
        Mesh mesh = null;
        Scene(() =>
        {
            mesh = Obj("Goo", 0, 0, typeof(MeshFilter), typeof(gooAnimator)).GetComponent<MeshFilter>().mesh;
            mesh.vertices = new[] { Vector3.zero, new Vector3(1, 2, 0) };
        });
        Engine.Run(1);
        // The expected values keep the rest heights 2 and 0. This means the ripple must be added
        // to the starting shape each frame rather than piling up.
        Near(Mathf.Sin(1 + 3) * 0.15f + 2, mesh.vertices[1].y);
        Engine.Run(1);
        Near(Mathf.Sin(2) * 0.15f, mesh.vertices[0].y);
    }

    [Fact]
    public void LightFlickerEasesTowardThreeToSeven()
    {
        Light light = null;
        Scene(() => light = Child(Obj("Lamp", 0, 0, typeof(lightFlickering)), "Point light", 0, 0, typeof(Light)).transform.light);
        Engine.Step();
        // After a single step, the intensity must sit between 1.08 and 1.24, well short of the 3
        // to 7 band. That is what shows the script eases toward its target.
        Assert.InRange(light.intensity, 1 + 2 * 0.04f, 1 + 6 * 0.04f);
        for (int i = 0; i < 1000; i++)
        {
            Engine.Step();
            // The first hundred steps are allowed for easing in before the 3 to 7 band is
            // enforced.
            if (i > 100)
                Assert.InRange(light.intensity, 3, 7);
        }
    }

    [Fact]
    public void RandomizeFlickerSwitchesItselfOnAndOff()
    {
        GameObject spark = null;
        Scene(() => spark = Obj("Spark", 0, 0, typeof(randomizeFlicker)));
        // Ten seconds at Watch's 0.02-second step is 500 frames, and the test needs over 50 frames
        // both on and off.
        var (on, off) = Watch(spark, 10);
        Assert.True(on > 50 && off > 50);
    }

    [Fact]
    public void FollowersCopyTheirTargets()
    {
        Transform target = null, follower = null, constrained = null;
        Scene(() =>
        {
            target = Obj("Target", 1, 2).transform;
            var follow = Obj("Follower", 0, 0).AddComponent<FollowTransform>();
            follow.targetTransform = target;
            follow.faceForward = true;
            follower = follow.transform;
            var constrain = Obj("Constrained", 0, 0).AddComponent<parentConstrain>();
            constrain.target = target.gameObject;
            constrained = constrain.transform;
        });
        // A 90-degree turn about y moves forward from (0, 0, 1) to (1, 0, 0). The follower with
        // faceForward must take that heading. The constrained object keeps (0, 0, 1), so it copies
        // only the position.
        target.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Step();
        Assert.Equal(new Vector3(1, 2, 0), follower.position);
        Near(Vector3.right, follower.forward);
        Assert.Equal(new Vector3(1, 2, 0), constrained.position);
        Assert.Equal(Vector3.forward, constrained.forward);
    }

    [Fact]
    public void RoboBackMoverWalksItsWaypointsInALoop()
    {
        Transform robot = null;
        Scene(() =>
        {
            var mover = Obj("Robot", 0, 0).AddComponent<roboBackMover>();
            mover.waypoint = new[] { Obj("a", 0, 0).transform, Obj("b", 1, 0).transform };
            robot = mover.transform;
        });
        Engine.Run(1);
        Assert.Equal(0.29, robot.position.x, 2);
        Engine.Run(4);
        // The second check uses one decimal place, so any x that rounds to 0.5 passes.
        Assert.Equal(0.5, robot.position.x, 1);
    }

    [Fact]
    public void SettingsObjectOutlivesLoadsAndStaysOne()
    {
        GameObject settings = null;
        Scene(() => settings = Tagged("settingsOBJ", Obj("Settings", 0, 0, typeof(transferSettings))));
        var first = settings;
        // Reloading runs the build again, which points settings at a new copy. That copy must be
        // destroyed and compare equal to null, while the kept first object survives and stays the
        // only one tagged.
        Engine.Load(0);
        Assert.True(first != null);
        Assert.True(settings == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("settingsOBJ"));
    }
}

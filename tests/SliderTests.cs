/*
 * Covers the three slider-driven objects: flip, magnet and tesla. Each has an activeObject flag
 * and a sliderVal. A click on an object selects it and clears the other, and the on-screen slider
 * then writes the selected object's sliderVal. Each component's effect follows from that value:
 * hinge target, arm position or lift, together with the player's contact or with the mouse held at
 * a screen position.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class SliderTests : Base
{
    /// <summary>
    /// The HingeJoint sits on the parent, and the flip component with its collider on the child
    /// "flip". That is why hinge checks go through transform.parent.
    /// </summary>
    static flip Flipper(float x, float y) =>
        Child(Obj("Flipper", x, y, typeof(Rigidbody), typeof(HingeJoint)), "flip", 0, 0, typeof(BoxCollider), typeof(flip)).GetComponent<flip>();

    [Fact]
    public void AClickPicksTheActiveSliderObjectAndItsSliderSetsSliderVal()
    {
        flip a = null, b = null;
        Scene(() =>
        {
            Camera();
            a = Flipper(-2, 0);
            b = Flipper(2, 0);
        });
        // Pixel x 312 and 712 lie 200 pixels either side of the centre, on the flippers at x -2
        // and 2.
        Engine.Click(312, 384);
        Assert.True(a.activeObject && !b.activeObject);
        Engine.Click(712, 384);
        Assert.True(b.activeObject && !a.activeObject);
        // A click on empty space keeps the last selection.
        Engine.Click(512, 100);
        Assert.True(b.activeObject);
        MainMenuScript.slidercover = 0.5f;
        Engine.Step();
        // With slidercover 0.5 the slider track is 384 pixels tall. A click 96 pixels down, a
        // quarter of the track, is expected to give a sliderVal of 22.5.
        var slider = Engine.drawn.Single(d => d.kind == "Slider").rect;
        Assert.Equal(384, slider.height);
        Engine.Click(slider.x + 5, slider.y + 96);
        Near(22.5f, b.sliderVal);
        Assert.True(b.activeObject);
    }

    [Fact]
    public void FlipTurnsItsHingeAndBrakesThePlayerOnceIn4Seconds()
    {
        flip flipper = null;
        Rigidbody player = null;
        Scene(() =>
        {
            flipper = Flipper(0, 0);
            flipper.transform.parent.rotation = Quaternion.Euler(0, 0, 10);
            player = Body("Player", 3, 0).rigidbody;
        });
        Engine.Step();
        // With the parent turned 10°, the first frame sets sliderVal to 20. A sliderVal of 5 then
        // gives a hinge target of 30.
        Near(20, flipper.sliderVal);
        flipper.activeObject = true;
        flipper.sliderVal = 5;
        Engine.Step();
        Near(30, flipper.transform.parent.GetComponent<HingeJoint>().spring.targetPosition);
        // Each round starts the player outside the collider, waits, and then moves it in at speed
        // 2. It is braked to 0.2 at first, not braked 1 s later, and braked again once 4 s have
        // passed.
        foreach (var (wait, speed) in new[] { (0f, 0.2f), (1f, 2f), (4f, 0.2f) })
        {
            player.transform.position = new Vector3(3, 0, 0);
            Engine.Run(wait + 0.02f);
            player.velocity = new Vector3(2, 0, 0);
            player.transform.position = Vector3.zero;
            Engine.Step();
            Near(speed, player.velocity.x);
        }
    }

    [Fact]
    public void MagnetPullsLightsAndPinsWhileTheStripIsHeldAndFollowsItsSlider()
    {
        magnet pull = null;
        Transform arm = null, holder = null;
        Rigidbody player = null;
        Scene(() =>
        {
            Camera();
            arm = Obj("MagnetArm", 5, 0, typeof(Renderer)).transform;
            pull = Child(arm.gameObject, "collider", 0, 0, typeof(BoxCollider)).AddComponent<magnet>();
            // The player at (6.5, 1.2) is offset (1.5, 1.2) from the arm at x 5 and falls inside
            // this 3 × 3 box.
            pull.GetComponent<BoxCollider>().size = new Vector3(3, 3, 1);
            for (int i = 1; i <= 5; i++)
                typeof(magnet).GetField("laserEnabled" + i).SetValue(pull, Obj("laser", 0, 9));
            holder = Child(arm.gameObject, "holder", 0, 0, typeof(BoxCollider), typeof(magnetHolder)).transform;
            player = Body("Player", 6.5f, 1.2f).rigidbody;
        });
        Engine.Step();
        Near(5, arm.position.x);
        pull.activeObject = true;
        // A press at x 50 holds the strip. The first frame's pull is (-1.5, -1.2) × 20 × 0.02 =
        // (-0.6, -0.48), pointing back toward the arm.
        Engine.Press(50, 384);
        Engine.Step();
        Near(new Vector3(-1.5f, -1.2f, 0) * 20 * 0.02f, player.velocity);
        Engine.Run(0.5f);
        Near(holder.position, player.transform.position);
        Assert.True(pull.laserEnabled5.active);
        // Releasing turns off the lasers and the magnet. A sliderVal of 10 then moves the arm to x
        // 7 within 1.2 s.
        Engine.Release();
        Engine.Step();
        Assert.False(pull.laserEnabled1.active || pull.magnetActive);
        pull.sliderVal = 10;
        Engine.Run(1.2f);
        Near(7, arm.position.x);
    }

    [Fact]
    public void TeslaStacksSegmentsAndLiftsThePlayerOnlyWhileTheStripIsHeld()
    {
        tesla lift = null;
        GameObject player = null;
        Scene(() =>
        {
            Camera();
            var parent = Obj("Lift", 0, 0, typeof(BoxCollider), typeof(AudioSource));
            lift = Child(parent, "tesla", 0, 0, typeof(BoxCollider)).AddComponent<tesla>();
            lift.transform.localRotation = Quaternion.Euler(0, 0, 90);
            lift.HowManyTeslas = 3;
            lift.teslaPrefab = Engine.Prefab(Tagged("segment", Obj("Segment", 0, 0)));
            lift.teslaEnd = Engine.Prefab(Obj("End", 0, 0));
            lift.bubbleGO = Obj("powerBubble", 0, 0, typeof(Renderer));
            lift.bubbleGO.renderer.material.color = new Color(1, 1, 1, 0);
            player = Body("Player", 0, 1);
            Tagged("LightTarget", Child(player, "LightTarget", 0, 1));
        });
        Engine.Step();
        // Three segments go at every 2.5 units along local y and the end cap at 10. The colliders
        // are sized and centred to cover the whole stack.
        Assert.Equal(new[] { 2.5f, 5, 7.5f }, GameObject.FindGameObjectsWithTag("segment").Select(s => s.transform.localPosition.y));
        Assert.Equal(10, GameObject.Find("End").transform.localPosition.y);
        var box = lift.GetComponent<BoxCollider>();
        var parentBox = lift.transform.parent.GetComponent<BoxCollider>();
        Assert.Equal((10f, 4.2f, 12.5f, 4.2f), (box.size.x, box.center.x, parentBox.size.y, parentBox.center.y));
        Assert.True(lift.transform.parent.audio.isPlaying);
        lift.activeObject = true;
        lift.sliderVal = 14;
        // A press at x 800 is off the strip: the player stays at (0, 1) and the parent's sound,
        // which was playing at rest, stops.
        Engine.Press(800, 384);
        Engine.Run(0.5f);
        Near(new Vector3(0, 1, 0), player.transform.position);
        Assert.False(lift.transform.parent.audio.isPlaying);
        // Holding at x 50 for a second lifts the player to (0.25, 2). It restarts the sound, fades
        // the bubble in past alpha 0.6 and places it on the player's LightTarget.
        Engine.Press(50, 384);
        Engine.Run(1);
        Near(new Vector3(0.25f, 2, 0), player.transform.position);
        Assert.True(lift.transform.parent.audio.isPlaying);
        var bubble = lift.bubbleGO.renderer.material;
        Assert.True(bubble.color.a > 0.6f);
        Near(player.transform.Find("LightTarget").position, lift.bubbleGO.transform.position);
        // After release the sound stops and the bubble fades back below alpha 0.01 within a
        // second.
        Engine.Release();
        Engine.Run(1);
        Assert.False(lift.transform.parent.audio.isPlaying);
        Assert.True(bubble.color.a < 0.01f);
    }
}

/*
 * Tests the tutorial banners. The level 1 tutorial runs in the real scene 1, while the
 * trigger-zone tutorials run in scenes built by Build. Build fills every GameObject field of the
 * tutorial with one blink object and every Texture field with the "banner" art, then links the
 * zone to the banner through introTextGO. Blinks holds the blink-and-hide timeline that all of
 * these banners share.
 */
using System;
using UnityEngine;
using Xunit;
using static Scenes;

public class TutorialTests : Base
{
    [Fact]
    public void Level1TutorialRunsTheIntroAndTheFlagBanners()
    {
        Register();
        Engine.Load(1);
        var tutorial = GameObject.Find("Tutorial").GetComponent<level1Tutorial>();
        // At 1 s only the belt story shows. The player is then stopped, and by 2.1 s the intro
        // shows while the belt is still hidden. The belt appears by 4 s, and the belt story is
        // gone by 6.7 s.
        Engine.Run(1);
        Assert.True(Drawn("newBeltStory") && !Drawn("introStory"));
        GameObject.FindWithTag("Player").rigidbody.velocity = Vector3.zero;
        Engine.Run(1.1f);
        Assert.True(Drawn("introStory") && !tutorial.beltGO.active);
        Engine.Run(1.9f);
        Assert.True(tutorial.beltGO.active);
        Engine.Run(2.7f);
        Assert.False(Drawn("newBeltStory"));
        // Setting goodBool swaps in the good story within three frames and hides the belt and its
        // arrow. The good story is gone 3 s later.
        tutorial.goodBool = true;
        Engine.Step(3);
        Assert.True(Drawn("goodStory") && !Drawn("introStory"));
        Assert.False(tutorial.beltGO.renderer.enabled || tutorial.beltGO.transform.Find("arrow").renderer.enabled);
        Engine.Run(3);
        Assert.False(Drawn("goodStory"));
    }

    // A banner object of the tutorial type, its blink target, the trigger zone and a player beside it.
    static (GameObject blink, GameObject player) Build(Type zone, Type tutorial)
    {
        GameObject blink = null, player = null;
        Scene(() =>
        {
            var banner = Obj("Tutorial", 0, 0, tutorial);
            var script = banner.GetComponent(tutorial);
            blink = Obj("blink", 0, 9);
            blink.active = false;
            foreach (var f in tutorial.GetFields())
                f.SetValue(script, f.FieldType == typeof(GameObject) ? blink : f.FieldType == typeof(Texture) ? Art("banner") : f.GetValue(script));
            zone.GetField("introTextGO").SetValue(Obj("Zone", 0, 0, typeof(BoxCollider), zone).GetComponent(zone), banner);
            player = Body("Player", 3, 0);
        });
        return (blink, player);
    }

    // Shown from the start, on at 0.5 s, off at 2 s, on again at 3.5 s, off at 5.5 s, gone at 7 s.
    static void Blinks(GameObject blink)
    {
        Assert.True(Drawn("banner") && !blink.active);
        Engine.Run(0.5f);
        Assert.True(blink.active);
        Engine.Run(1.5f);
        Assert.False(blink.active);
        Engine.Run(1.6f);
        Assert.True(blink.active);
        Engine.Run(3.3f);
        Assert.True(Drawn("banner") && !blink.active);
        Engine.Run(0.2f);
        Assert.False(Drawn("banner"));
    }

    [Theory]
    [InlineData(typeof(FlipTut), typeof(Level4Tutorial))]
    [InlineData(typeof(FanTut), typeof(Level6Tutorial))]
    public void TriggerZoneShowsItsBannerAndBlinks(Type zone, Type tutorial)
    {
        var (blink, player) = Build(zone, tutorial);
        // The player starts 3 units from the zone, so no banner shows until it is moved in.
        Engine.Step(2);
        Assert.False(Drawn("banner"));
        player.transform.position = Vector3.zero;
        Engine.Step(2);
        Blinks(blink);
    }

    [Fact]
    public void MagnetHintRunsAtStartAndAgainWhenThePlayerEnters()
    {
        var (blink, player) = Build(typeof(MagnetTut), typeof(Level8Tutorial));
        // The magnet banner runs once without the player entering and then runs again in full
        // after the player enters.
        Engine.Step();
        Blinks(blink);
        player.transform.position = Vector3.zero;
        Engine.Step(2);
        Blinks(blink);
    }
}

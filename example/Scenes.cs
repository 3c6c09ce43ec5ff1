// The host's scenes, built in code, since Unity's scene files are not part of the project: the menu
// (scene 0) and level 1. Art is blank placeholders. The example and the tests load them.
// The camera shows 100 pixels a unit: world (x, y) stands at screen (512 + 100x, 384 - 100y)
// from the top left of the 1024x768 screen.
using System;
using UnityEngine;

public static class Scenes
{
    public const int MenuLayer = 8, RobotLayer = 9;

    public static void Register()
    {
        Engine.AddScene(0, "menu", Menu);
        Engine.AddScene(1, "level1", Level1);
    }

    public static GameObject Obj(string name, float x, float y, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, float x, float y, params Type[] components)
    {
        var go = Obj(name, 0, 0, components);
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Tagged(string tag, GameObject go)
    {
        go.tag = tag;
        return go;
    }

    public static Texture Art(string name) => new Texture { name = name };

    // One clip a second long under each name.
    public static Animation Clips(GameObject go, params string[] names)
    {
        var animation = go.AddComponent<Animation>();
        animation.clip = new AnimationClip { length = 1 };
        foreach (var name in names)
            animation.AddClip(animation.clip, name);
        return animation;
    }

    public static void Camera()
    {
        var camera = Tagged("MainCamera", Obj("Main Camera", 0, 0, typeof(Camera)));
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<Camera>().orthographicSize = 3.84f;
    }

    // The menu objects stand at the left: Play (112, 184), HowToPlay (112, 334), Settings (112, 484)
    // and Highscore (112, 634); the raised crusher at (812, 384); robots walk right from (662, 684).
    public static void Menu()
    {
        Camera();
        var menu = Obj("Menu", 0, 0, typeof(AudioSource)).AddComponent<MainMenuScript>();
        menu.tutObj = Obj("tutObj", 0, 0, typeof(Renderer));
        menu.tutObj.active = false;
        menu.goldStarTexture = Art("goldStar");
        menu.goldStarBackgroundTexture = Art("starBackground");
        menu.startScreenTexture = Art("startScreen");
        menu.lockTexture = Art("lock");
        menu.myLayerMask = 1 << MenuLayer;
        string[] names = { "Play", "HowToPlay", "Settings", "Highscore" };
        for (int i = 0; i < names.Length; i++)
            Obj(names[i], -4, 2 - 1.5f * i, typeof(Renderer), typeof(BoxCollider)).layer = MenuLayer;
        Obj("Fullscreen", 0, 0, typeof(knappar));

        var robot = Obj("Robot", 0, 0, typeof(menuBelt));
        var body = Tagged("movingRob", Child(robot, "movingRob", 0, 0, typeof(BoxCollider), typeof(menuWave)));
        body.layer = RobotLayer;
        body.GetComponent<menuWave>().myLayerMask = 1 << RobotLayer;
        Clips(body, "wave");
        Child(body, "Root", 0, 0, typeof(Renderer));
        Engine.Prefab(robot);
        var start = Obj("Start", 1.5f, -3).transform;
        var crusher = Obj("Crusher", 3, -3, typeof(BoxCollider)).AddComponent<menuCrusher>();
        crusher.gameObject.layer = RobotLayer;
        crusher.myLayerMask = 1 << RobotLayer;
        crusher.deathGO = Engine.Prefab(Obj("Sparks", 0, 0, typeof(ParticleEmitter)));
        crusher.player = robot;
        crusher.startGO = start;
        var respawn = Obj("Respawn", 6, -3, typeof(BoxCollider)).AddComponent<respawnRobo>();
        respawn.player = robot;
        respawn.startGO = start;
        var still = Tagged("staticRob", Obj("staticRob", -1.5f, -3, typeof(Rigidbody), typeof(BoxCollider), typeof(menuWave)));
        still.layer = RobotLayer;
        still.GetComponent<menuWave>().myLayerMask = 1 << RobotLayer;
        Clips(still, "idle", "win", "wave");
        Child(Obj("Show", 0, 3, typeof(MenuShow)), "Lightning Emitter", 0, 0);
    }

    // The player robot: its death sparks, clips, speed cap, Root and LightTarget.
    public static GameObject Player(float x, float y)
    {
        var player = Tagged("Player", Obj("Player", x, y, typeof(BoxCollider), typeof(maxVel), typeof(playerDeath), typeof(idleWave)));
        player.GetComponent<maxVel>().maxVelocity = 3;
        player.GetComponent<playerDeath>().deathGO = Engine.Prefab(Obj("Sparks", 0, 0, typeof(ParticleEmitter)));
        Clips(player, "birth", "idle", "win", "wave");
        Child(player, "Root", 0, 0, typeof(Renderer));
        Tagged("LightTarget", Child(player, "LightTarget", 0, 1));
        return player;
    }

    // The player walks right along y = 0, as the belts would carry it, through the new-belt zone to
    // the level end; the crusher, the saw and the flipper stand beside the way.
    public static void Level1()
    {
        Camera();
        Player(-4, 0).GetComponent<Rigidbody>().velocity = new Vector3(1.5f, 0, 0);
        Child(Obj("playerStart", -4, 0, typeof(playerStart)), "Lightning Emitter", 0, 0);

        var tutorial = Obj("Tutorial", 0, 0).AddComponent<level1Tutorial>();
        tutorial.beltGO = Obj("beltGO", -2, -1, typeof(Renderer));
        tutorial.sliderGO = Obj("sliderGO", 4, -1, typeof(Renderer));
        foreach (var blink in new[] { tutorial.beltGO, tutorial.sliderGO })
        {
            Child(blink, "arrow", 0, 1, typeof(Renderer));
            blink.SetActiveRecursively(false);
        }
        tutorial.introStoryText = Art("introStory");
        tutorial.goodStoryText = Art("goodStory");
        tutorial.newBeltStoryText = Art("newBeltStory");
        tutorial.crusherBoolText = Art("crusherStory");
        tutorial.endingBoolText = Art("endingStory");
        Obj("newBelt", -2, 0, typeof(BoxCollider)).AddComponent<newBelt>().introTextGO = tutorial.gameObject;

        Obj("Crusher", 0, 2, typeof(BoxCollider), typeof(crushermovement));
        var saw = Obj("Saw", 2, -2, typeof(BoxCollider), typeof(AudioSource)).AddComponent<Saw>();
        saw.waypoint = new[] { Obj("waypoint", 2, -2).transform, Obj("waypoint", 4, -2).transform, Obj("waypoint", 3, -3).transform };
        saw.cylinderPrefab = Engine.Prefab(Obj("Rail", 0, 0, typeof(Renderer)));
        Child(saw.gameObject, "Blade", 0, 0, typeof(sawRotate));
        var hinge = Obj("Flipper", -1, -2, typeof(Rigidbody), typeof(HingeJoint));
        Child(hinge, "flip", 0, 0, typeof(BoxCollider), typeof(flip));
        Obj("levelEnd", 6, 0, typeof(BoxCollider), typeof(levelEnd));
    }
}

using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time, each on a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Base : IDisposable
{
    protected Base() => Engine.Reset();

    // No script threw along the way (the engine logs it and goes on, as Unity does).
    public void Dispose() => Assert.Empty(Engine.errors);

    // Builds a scene as scene 0 and loads it, as Unity loads a level: Awake after the build.
    protected static void Scene(Action build)
    {
        Engine.AddScene(0, "test", build);
        Engine.Load(0);
    }

    protected static GameObject Body(string tag, float x, float y) =>
        Scenes.Tagged(tag, Scenes.Obj(tag, x, y, typeof(Rigidbody), typeof(BoxCollider)));

    protected static bool Drawn(string name) => Engine.drawn.Any(d => d.text == name || d.texture?.name == name);

    protected static void ClickOn(string text)
    {
        var r = Engine.drawn.Last(d => d.text == text).rect;
        Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
    }

    protected static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.01f, expected + 0.01f);

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{expected} != {actual}");

    // Steps the frames, and counts how often the object was seen on and off.
    protected static (int on, int off) Watch(GameObject go, float seconds)
    {
        int on = 0, off = 0;
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
        {
            Engine.Step();
            if (go.active) on++; else off++;
        }
        return (on, off);
    }
}

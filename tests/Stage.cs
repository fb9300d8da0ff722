/*
 * Base for every test class. Its constructor resets Host, replaces both singletons and adds a
 * camera at z -10, so tests share no state, and Dispose fails the test if any printed line begins
 * with "exception". The helpers build named objects and components, advance time in 1/60 second
 * frames, and drive the mouse and touches through Host in world coordinates. Others set private
 * fields, make stub sprites and clips, and count Host's printed lines. Parallel runs are turned
 * off for the assembly because Host and the singletons are static.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test a fresh scene with a camera at z -10, and plays the engine's part as the example does.
/// </summary>
public abstract class Stage : IDisposable
{
    protected Stage()
    {
        // Host is reset before anything is made, so lines and objects from an earlier test can't
        // reach this one.
        Host.Reset();
        GameManager.Instance = new GameManager();
        Advertisements.Instance = new Advertisements();
        Make("Camera", 0, 0, -10).AddComponent<Camera>();
    }

    /// <summary>The engine prints a script's exception and goes on; here it fails the test.</summary>
    public void Dispose()
    {
        Assert.DoesNotContain(Host.Lines, line => line.StartsWith("exception"));
    }

    /// <summary>
    /// Sets the local position, which is the world position when parent is null.
    /// </summary>
    protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Always at z 0; use Make for another depth.
    /// </summary>
    protected static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component, new()
    {
        return Make(name, x, y, 0, parent).AddComponent<T>();
    }

    /// <summary>
    /// Rounds to whole frames at 60 per second: 0.1 runs 6 frames and 1.1 runs 66, while anything
    /// under half a frame runs none.
    /// </summary>
    protected static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
            Host.Frame(1 / 60f);
    }

    /// <summary>
    /// Holds the button for one frame at the screen point of (x, y); pressing again while held is
    /// how tests drag.
    /// </summary>
    protected static void Press(float x, float y)
    {
        Host.MousePosition = Host.ToScreen(new Vector2(x, y));
        Host.MouseHeld = true;
        Wait(1 / 60f);
    }

    protected static void Release()
    {
        Host.MouseHeld = false;
        Wait(1 / 60f);
    }

    /// <summary>
    /// A tap takes two frames, one held and one released.
    /// </summary>
    protected static void Tap(float x, float y)
    {
        Press(x, y);
        Release();
    }

    protected static void Touch(TouchPhase phase, float x, float y)
    {
        // Adds one touch at the screen point of (x, y) to Host's list and runs a frame.
        Host.Touches.Add(new Touch { phase = phase, position = Host.ToScreen(new Vector2(x, y)) });
        Wait(1 / 60f);
    }

    /// <summary>Sets a field as the engine does from the scene, private [SerializeField] ones too.</summary>
    protected static void Set(object target, string field, object value)
    {
        // GetField returns null for an unknown name, so a misspelt field fails with
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static cs2dButton Button(GameObject go, GameObject target, string up, string down = null)
    {
        var button = go.AddComponent<cs2dButton>();
        button.targetObject = target;
        button.ActionUp = up;
        button.ActionDown = down;
        return button;
    }

    /// <summary>
    /// Sprites carry only a name, which is all the tests compare.
    /// </summary>
    protected static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite { name = n }).ToArray();
    }

    protected static void Clips(params string[] names)
    {
        foreach (var name in names)
            Host.Register(new AudioClip { name = name });
    }

    protected static int Printed(string line)
    {
        // Counts exact matches only; a line with any extra text is not counted.
        return Host.Lines.Count(l => l == line);
    }

    protected static void Near(float expected, float actual)
    {
        Assert.InRange(actual, expected - 0.01f, expected + 0.01f);
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        // Compares the formatted text, so differences finer than ToString prints are ignored, as
        // with the thirds the glue step produces.
        Assert.Equal(expected.ToString(), actual.ToString());
    }
}

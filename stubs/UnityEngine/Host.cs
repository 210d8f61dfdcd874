// A plain stand-in for the Unity engine's host part (the scene's game objects and its player loop), its input,
// time, randomness, logging, application and attributes. It is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Scene
{
    public static readonly List<GameObject> Objects = new List<GameObject>();

    public static void Reset()
    {
        Objects.Clear();
        Input.NextFrame(new KeyCode[0]);
        Input.NextFrame(new KeyCode[0]);
        Input.mousePosition = new Vector3();
        Application.QuitRequested = false;
        Time.frameCount = 0;
    }

    // One frame with these keys held.
    public static void Step(params KeyCode[] held) => Run(null, held);

    // One frame in which the left button goes down over the target.
    public static void Click(GameObject target) => Run(target, new[] { KeyCode.Mouse0 });

    static void Run(GameObject clicked, KeyCode[] held)
    {
        Input.NextFrame(held);
        // Every new component wakes before any behaviour starts, as in a scene load.
        foreach (var component in Components().Where(c => !c.awoken))
        {
            component.awoken = true;
            Send(component, "Awake");
        }
        foreach (var behaviour in Components().OfType<Behaviour>().Where(b => b.enabled && !b.started))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        if (clicked != null && clicked.GetComponent<Collider2D>() is Collider2D collider && collider.enabled)
        {
            foreach (var behaviour in clicked.GetComponents<MonoBehaviour>())
                Send(behaviour, "OnMouseDown");
        }
        foreach (var behaviour in Components().OfType<Behaviour>().Where(b => b.enabled && b.started))
            Send(behaviour, "Update");
        Time.frameCount++;
    }

    // A snapshot, so that objects made during the frame join the next one.
    static List<Component> Components() => Objects.SelectMany(o => o.components).ToList();

    // The lifecycle methods are private in the scripts: called by name, as the engine does.
    static void Send(Component component, string method) =>
        component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
}

public enum KeyCode { Escape, UpArrow, LeftArrow, RightArrow, Mouse0 }

// The keys held in this frame; a key is down in the frame it becomes held.
public static class Input
{
    public static Vector3 mousePosition;
    static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

    internal static void NextFrame(KeyCode[] keys)
    {
        heldBefore = held;
        held = new HashSet<KeyCode>(keys);
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    // Takes button names such as "mouse 0".
    public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name.Replace(" ", ""), true));
}

public static class Time
{
    public static float deltaTime = 1f / 60;
    public static int frameCount;
}

public static class Random
{
    static readonly System.Random source = new System.Random();

    public static int Range(int min, int max) => source.Next(min, max);
    public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool QuitRequested;

    public static void Quit() => QuitRequested = true;
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    public readonly Type Type;

    public RequireComponent(Type type) => Type = type;
}

[AttributeUsage(AttributeTargets.Field)]
public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}

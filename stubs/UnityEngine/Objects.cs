// A plain stand-in for the Unity engine's objects and components, written from what src/ calls.
// It is not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    public static implicit operator bool(Object o) => o != null;

    // Copies the original's game object, every component with its fields, to a new object at that place.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var source = original as GameObject ?? ((Component)original).gameObject;
        var copy = new GameObject(source.name + "(Clone)");
        copy.components.Clear();
        foreach (var component in source.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            clone.awoken = clone.started = false;
            copy.components.Add(clone);
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    // Joins the scene, as an object of a loaded scene does.
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Scene.Objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

    Component AddComponent(System.Type type)
    {
        foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            if (!components.Any(required.Type.IsInstanceOfType))
                AddComponent(required.Type);
        }
        var component = (Component)System.Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    internal bool awoken, started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Camera camera => GetComponent<Camera>();
    public Collider2D collider2D => GetComponent<Collider2D>();
    public AudioSource audio => GetComponent<AudioSource>();

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class SpriteRenderer : Behaviour { }

public class Collider2D : Behaviour { }

public class Camera : Behaviour
{
    const float ScreenWidth = 800, ScreenHeight = 600, OrthographicSize = 5;

    public static Camera main => Scene.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

    public float nearClipPlane = 0.3f;

    // Orthographic: the screen's height spans twice OrthographicSize world units around the camera.
    public Vector3 ScreenToWorldPoint(Vector3 screen)
    {
        float unitsPerPixel = 2 * OrthographicSize / ScreenHeight;
        var p = transform.position;
        return new Vector3(p.x + (screen.x - ScreenWidth / 2) * unitsPerPixel, p.y + (screen.y - ScreenHeight / 2) * unitsPerPixel, p.z + screen.z);
    }
}

public class AudioClip : Object { }

// Stands in for the sound device: what it plays is written to standard output.
public class AudioSource : Behaviour
{
    public float volume = 1;

    public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("Sound: " + clip.name + " at volume " + volume);
}

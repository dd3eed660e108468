// Stand-in for the Unity engine (UnityEngine), not a rebuild of it: only the members that the
// game's scripts and the example use, with the engine's lifecycle (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy found by name), coroutines stepped once a frame, and a host that runs one
// frame at a time with the input it set (Engine.Frame) and unloads a scene (Engine.Unload).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;

    static bool Gone (Object o) { return o is null || o.destroyed; }
    // As in the engine, a destroyed object compares equal to null.
    public static bool operator == (Object a, Object b) { return Gone (a) ? Gone (b) : ReferenceEquals (a, b); }
    public static bool operator != (Object a, Object b) { return !(a == b); }
    public override bool Equals (object o) { return ReferenceEquals (this, o); }
    public override int GetHashCode () { return base.GetHashCode (); }
}

public class Texture : Object {}
public class AudioClip : Object {}

public class GameObject : Object {
    internal readonly List<Component> components = new ();
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject (string name) {
        this.name = name;
        Engine.objects.Add (this);
        transform = AddComponent<Transform> ();
    }

    public T AddComponent<T> () where T : Component, new () {
        T component = new T { gameObject = this };
        components.Add (component);
        if (activeSelf && component is MonoBehaviour behaviour)
            behaviour.Enable ();
        return component;
    }

    public void SetActive (bool value) {
        if (value == activeSelf)
            return;
        activeSelf = value;
        foreach (Component component in components.ToArray ()) {
            if (component is MonoBehaviour behaviour) {
                if (value)
                    behaviour.Enable ();
                else
                    behaviour.Call ("OnDisable");
            }
        }
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
}

public class Transform : Component {
    public Vector3 position;
}

public class MonoBehaviour : Component {
    bool awoken;
    internal bool started;

    internal void Enable () {
        if (!awoken) {
            awoken = true;
            Engine.behaviours.Add (this);
            Call ("Awake");
        }
        Call ("OnEnable");
    }

    internal void Call (string method) {
        GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    // Runs to the first yield at once, then one step a frame.
    public void StartCoroutine (IEnumerator routine) {
        if (routine.MoveNext ())
            Engine.coroutines.Add (routine);
    }
}

/// <summary>The engine's part that the host drives.</summary>
public static class Engine {
    internal static readonly List<GameObject> objects = new ();
    internal static readonly List<MonoBehaviour> behaviours = new ();
    internal static readonly List<IEnumerator> coroutines = new ();

    public static void Frame (float deltaTime) {
        Time.deltaTime = deltaTime;
        foreach (MonoBehaviour behaviour in behaviours.ToArray ()) {
            if (behaviour.gameObject.activeSelf && !behaviour.started) {
                behaviour.started = true;
                behaviour.Call ("Start");
            }
        }
        foreach (MonoBehaviour behaviour in behaviours.ToArray ())
            if (behaviour.gameObject.activeSelf && behaviour.started)
                behaviour.Call ("Update");
        // Whatever a step yields is ignored, so each yield waits exactly one frame here. Unity
        // instead honours yield instructions such as WaitForSeconds.
        foreach (IEnumerator routine in coroutines.ToArray ())
            if (!routine.MoveNext ())
                coroutines.Remove (routine);
        Input.MouseHeld = Input.MouseReleased = false;
        Input.KeyPressed = KeyCode.None;
    }

    public static void Unload () {
        foreach (GameObject obj in objects.ToArray ())
            obj.SetActive (false);
        behaviours.ForEach (behaviour => behaviour.Call ("OnDestroy"));
        foreach (GameObject obj in objects) {
            obj.destroyed = true;
            obj.components.ForEach (component => component.destroyed = true);
        }
        objects.Clear ();
        behaviours.Clear ();
        coroutines.Clear ();
    }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
        return new Vector3 (Mathf.Lerp (a.x, b.x, t), Mathf.Lerp (a.y, b.y, t), Mathf.Lerp (a.z, b.z, t));
    }
}

public struct Color {
    public float r, g, b, a;
    public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Mathf {
    public static float Abs (float f) { return Math.Abs (f); }
    public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0f, 1f); }
}

public static class Time {
    public static float deltaTime { get; internal set; }
}

public enum KeyCode { None, Escape }

/// <summary>The input of the coming frame, set by the host and cleared after it.</summary>
public static class Input {
    public static Vector3 mousePosition;
    public static bool MouseHeld, MouseReleased;
    public static KeyCode KeyPressed;
    /// <summary>
    /// The button number is ignored here, and GetMouseButtonUp ignores it too. Unity reports each
    /// mouse button separately.
    /// </summary>
    public static bool GetMouseButton (int button) { return MouseHeld; }
    public static bool GetMouseButtonUp (int button) { return MouseReleased; }
    public static bool GetKeyDown (KeyCode key) { return key == KeyPressed; }
}

/// <summary>Orthographic: a screen point is the world point.</summary>
public class Camera {
    public static Camera main = new Camera ();
    /// <summary>
    /// The point comes back unchanged here. Unity maps screen pixels into the world through the
    /// camera's projection and position.
    /// </summary>
    public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
}

public static class Random {
    static readonly System.Random random = new System.Random ();
    // The int form excludes max, as the engine's does.
    public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
}

public static class Debug {
    /// <summary>
    /// Writes to standard output, which the tests capture. Unity sends it to its own console and
    /// log instead.
    /// </summary>
    public static void Log (object message) { Console.WriteLine (message); }
}

public class AudioSource : Component {
    public bool mute;
    /// <summary>
    /// Only logs the clip's name here. Unity plays the clip through the source.
    /// </summary>
    public void PlayOneShot (AudioClip clip) {
        if (!mute)
            Debug.Log ("SOUND -> " + clip.name);
    }
}

/// <summary>Kept in memory for the run.</summary>
public static class PlayerPrefs {
    static readonly Dictionary<string, int> values = new ();
    public static int GetInt (string key, int defaultValue) { return values.TryGetValue (key, out int value) ? value : defaultValue; }
    public static void SetInt (string key, int value) { values[key] = value; }
    public static void DeleteAll () { values.Clear (); }
}

public class HideInInspectorAttribute : Attribute {}

public class HeaderAttribute : Attribute {
    public HeaderAttribute (string header) {}
}

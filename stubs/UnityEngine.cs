// Stand-in for Unity's engine (UnityEngine): a plain frame loop, scene objects and the parts of the
// engine that the game's scripts and the start call. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Base of what the engine keeps; Destroy removes a game object once its delay has passed.
/// </summary>
public class Object
{
    public string name;

    public static void Destroy(Object obj, float t)
    {
        Engine.doomed.Add((obj as GameObject, Engine.clock + t));
    }
}

/// <summary>
/// A named, tagged object of the loaded scene holding its components.
/// </summary>
public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>()
    {
        return components.OfType<T>().ToArray();
    }

    // Like Unity's, it finds active objects only.
    public static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.activeSelf && o.name == name);
    }
}

/// <summary>
/// A part of a game object, reaching the object's other parts.
/// </summary>
public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }
}

/// <summary>
/// Where a game object stands.
/// </summary>
public class Transform : Component
{
    public Vector3 position;
}

/// <summary>
/// A component that can be switched off.
/// </summary>
public class Behaviour : Component
{
    public bool enabled = true;
}

/// <summary>
/// A script: the frame loop calls its messages by name, as scripts keep them private.
/// </summary>
public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Resume(routine);
    }

    internal void Send(string message, params object[] args)
    {
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }
}

/// <summary>
/// A data asset.
/// </summary>
public class ScriptableObject : Object
{
}

/// <summary>
/// A picture asset; blank here.
/// </summary>
public class Texture2D : Object
{
}

/// <summary>
/// A surface look with a tint; blank but for its name and colour.
/// </summary>
public class Material : Object
{
    public Color color = Color.white;
}

/// <summary>
/// Draws its object with a material.
/// </summary>
public class Renderer : Behaviour
{
    public Material material = new Material();
}

/// <summary>
/// Draws a mesh.
/// </summary>
public class MeshRenderer : Renderer
{
}

/// <summary>
/// A sound that plays until it is stopped; no audio is made.
/// </summary>
public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
    }

    public void Stop()
    {
        isPlaying = false;
    }
}

/// <summary>
/// A particle effect that emits between Play and Stop; nothing is drawn.
/// </summary>
public class ParticleSystem : Component
{
    public bool isEmitting { get; private set; }

    public void Play()
    {
        isEmitting = true;
    }

    public void Stop()
    {
        isEmitting = false;
    }
}

/// <summary>
/// A coroutine's wait, counted on the frame loop's clock.
/// </summary>
public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

/// <summary>
/// A frame's length, which the host may change, and the physics step's fixed length.
/// </summary>
public static class Time
{
    public static float deltaTime = 0.02f;
    public static readonly float fixedDeltaTime = 0.02f;
}

/// <summary>
/// Writes messages to the console.
/// </summary>
public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

/// <summary>
/// The keys that the start holds in a frame.
/// </summary>
public enum KeyCode
{
    Space, A, D, E, G, Q, R, S, W, UpArrow, DownArrow, RightArrow, LeftArrow
}

/// <summary>
/// Reads the held keys; a key is down only in the first frame that it is held.
/// </summary>
public static class Input
{
    static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

    internal static void Hold(KeyCode[] keys)
    {
        down = new HashSet<KeyCode>(keys.Where(k => !held.Contains(k)));
        held = new HashSet<KeyCode>(keys);
    }

    public static bool GetKey(KeyCode key)
    {
        return held.Contains(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return down.Contains(key);
    }

    public static bool GetButtonDown(string buttonName)
    {
        return buttonName == "Jump" && GetKeyDown(KeyCode.Space);
    }

    // Keys give the full value at once, so the smoothed axis is the raw one.
    public static float GetAxis(string axisName)
    {
        return GetAxisRaw(axisName);
    }

    public static float GetAxisRaw(string axisName)
    {
        var keys = axisName == "Horizontal"
            ? new[] { KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A }
            : new[] { KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S };
        return (GetKey(keys[0]) || GetKey(keys[1]) ? 1 : 0) - (GetKey(keys[2]) || GetKey(keys[3]) ? 1 : 0);
    }
}

/// <summary>
/// Saved settings, kept in playerprefs.txt beside the program so that they outlive a restart.
/// </summary>
public static class PlayerPrefs
{
    static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
    static readonly Dictionary<string, float> values = File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
        : new Dictionary<string, float>();

    public static int GetInt(string key)
    {
        return (int)GetFloat(key);
    }

    public static void SetInt(string key, int value)
    {
        SetFloat(key, value);
    }

    public static float GetFloat(string key)
    {
        values.TryGetValue(key, out float value);
        return value;
    }

    public static void SetFloat(string key, float value)
    {
        values[key] = value;
        Save();
    }

    public static void DeleteAll()
    {
        values.Clear();
        Save();
    }

    static void Save()
    {
        File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
    }
}

/// <summary>
/// The host's side of the engine: it holds the loaded scene and runs its frames.
/// </summary>
public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    // Builds the scene of the given name; the host sets it.
    public static Action<string> buildScene;
    internal static string nextScene;
    internal static float clock, physicsClock;
    internal static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
    internal static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();

    public static void Load(string scene)
    {
        objects.Clear();
        routines.Clear();
        doomed.Clear();
        buildScene(scene);
    }

    /// <summary>
    /// Runs frames with the keys held, then lets them go; events come in the first frame,
    /// before the scripts' Update, as the pointer's do in Unity.
    /// </summary>
    public static void Run(int frames, KeyCode[] keys, Action events = null)
    {
        for (int i = 0; i < frames; i++)
        {
            Input.Hold(keys);
            clock += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            // Physics keeps its fixed step, so a frame holds none, one or more steps.
            for (; physicsClock + Time.fixedDeltaTime <= clock + 1e-5f; physicsClock += Time.fixedDeltaTime)
            {
                Send("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            events?.Invoke();
            events = null;
            Send("Update");
            foreach (var waiting in routines.Where(r => clock >= r.at).ToList())
            {
                routines.Remove(waiting);
                Resume(waiting.routine);
            }
            Send("LateUpdate");
            objects.RemoveAll(o => doomed.Any(d => d.obj == o && clock >= d.at));
            if (nextScene != null)
            {
                Load(nextScene);
                nextScene = null;
            }
        }
        Input.Hold(new KeyCode[0]);
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    internal static void Send(string message, GameObject target = null, object arg = null)
    {
        foreach (var script in Scripts().Where(s => target == null || s.gameObject == target))
        {
            script.Send(message, arg == null ? new object[0] : new[] { arg });
        }
    }

    // Enabled scripts of active objects, checked as the loop reaches each one.
    static IEnumerable<MonoBehaviour> Scripts()
    {
        return objects.ToArray().Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(s => s.enabled);
    }
}

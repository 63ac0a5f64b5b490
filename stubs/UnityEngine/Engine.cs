// Plain stand-in for the Unity engine, which is not on these machines: only the members that src/
// calls, with no physics, sound or screen behind them, and the frame loop (Engine, not Unity API).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool gone;

    static bool Live(Object o) => !(o is null) && !o.gone;
    public static implicit operator bool(Object o) => Live(o);
    public static bool operator ==(Object a, Object b) => Live(a) || Live(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Only GameObject originals work in this stub: a component original makes the cast give null
    /// and Clone throw, where Unity clones the component's object and returns the copy.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
        (original as GameObject).Clone(position, rotation) as T;

    public static void Destroy(Object obj, float t = 0)
    {
        if (t > 0) { Engine.Later(t, () => Destroy(obj)); return; }
        // Destruction happens at once in this stub, unlike Unity, which completes it after the
        // current Update loop.
        if (obj is Component c) { c.gone = true; c.gameObject.comps.Remove(c); }
        if (obj is GameObject g && Engine.all.Remove(g))
        {
            foreach (Transform child in g.transform.kids.ToArray()) Destroy(child.gameObject);
            foreach (Object o in g.comps.Append<Object>(g)) o.gone = true;
        }
    }

    public static T FindObjectOfType<T>() where T : Object =>
        Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal List<Component> comps = new();
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name = "")
    {
        this.name = name;
        Engine.all.Add(this);
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Inactive children are searched too, unlike Unity's default, which skips components on
    /// inactive objects.
    /// </summary>
    public T[] GetComponentsInChildren<T>() =>
        comps.OfType<T>().Concat(transform.kids.SelectMany(k => k.gameObject.GetComponentsInChildren<T>())).ToArray();

    // Unity's serializer leaves public strings "" and public arrays empty, never null.
    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T();
        foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(c) == null))
            f.SetValue(c, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : null);
        Attach(c);
        return c;
    }

    void Attach(Component c)
    {
        c.gameObject = this;
        comps.Add(c);
        // Awake waits for the next Engine.Step, unlike Unity, where AddComponent on an active
        // object runs Awake at once.
        if (c is MonoBehaviour m) Engine.born.Add(m);
    }

    internal GameObject Clone(Vector3 position, Quaternion rotation)
    {
        GameObject g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
        (g.transform.position, g.transform.rotation) = (position, rotation);
        foreach (Component c in comps.Where(c => !(c is Transform))) g.Attach(c.Copy());
        foreach (Transform child in transform.kids) child.gameObject.Clone(child.position, child.rotation).transform.SetParent(g.transform);
        return g;
    }

    // The engine's physics and hits reach scripts by name, as Unity's SendMessage does.
    public void SendMessage(string method, object arg = null)
    {
        // A message that no script answers is ignored silently, while Unity's default logs an
        // error.
        foreach (MonoBehaviour b in comps.OfType<MonoBehaviour>().ToArray()) b.Call(method, arg);
    }

    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Copy() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    public void Invoke(string method, float seconds) => Engine.Later(seconds, () => { if (gameObject) Call(method); });
    public static void print(object message) => Debug.Log(message);

    internal void Call(string method, object arg = null)
    {
        MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Transform parent;
    internal List<Transform> kids = new();

    public Vector3 forward => rotation * Vector3.forward;
    public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
    public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);
    public Transform GetChild(int index) => kids[index];

    /// <summary>
    /// Positions stay world values and never follow a parent, unlike Unity's transform hierarchy.
    /// </summary>
    public void SetParent(Transform p)
    {
        parent?.kids.Remove(this);
        (parent = p)?.kids.Add(this);
    }
}

public static class Engine
{
    internal static List<GameObject> all = new();
    internal static List<MonoBehaviour> born = new(), live = new();
    static List<(float at, Action run)> timers = new();
    static float now;

    internal static void Later(float seconds, Action run) => timers.Add((now + seconds, run));

    // Awake, then Start, on the new scripts of active objects; Update; then the timers due.
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        now += deltaTime;
        MonoBehaviour[] ready = born.Where(b => b.gameObject.activeInHierarchy).ToArray();
        born.RemoveAll(ready.Contains);
        foreach (MonoBehaviour b in ready) b.Call("Awake");
        foreach (MonoBehaviour b in ready) b.Call("Start");
        live.AddRange(ready);
        foreach (MonoBehaviour b in live.ToArray()) if (b && b.gameObject.activeInHierarchy) b.Call("Update");
        var due = timers.Where(t => t.at <= now + 0.0001f).ToArray();
        timers.RemoveAll(due.Contains);
        foreach (var t in due) t.run();
    }

    public static void Clear() => (all, born, live, timers) = (new(), new(), new(), new());
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 MoveTowards(Vector3 a, Vector3 b, float maxDelta)
    {
        float d = Distance(a, b);
        return d <= maxDelta ? b : a + (b - a) * (maxDelta / d);
    }

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float x, y, z, w;
    public static Quaternion identity => new() { w = 1 };

    // Yaw about the world up axis, then pitch, with no roll.
    public static Quaternion LookRotation(Vector3 f)
    {
        float yaw = MathF.Atan2(f.x, f.z) / 2, pitch = MathF.Atan2(-f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) / 2;
        return new() { x = MathF.Cos(yaw) * MathF.Sin(pitch), y = MathF.Sin(yaw) * MathF.Cos(pitch), z = -MathF.Sin(yaw) * MathF.Sin(pitch), w = MathF.Cos(yaw) * MathF.Cos(pitch) };
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
        return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
    }
}

public static class Time { public static float deltaTime; }
public static class Random { static System.Random r = new(); public static int Range(int min, int max) => r.Next(min, max); }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public class HideInInspector : Attribute { }

public class Animator : Component
{
    public List<string> triggers = new();
    public void SetTrigger(string name) => triggers.Add(name);
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) { }
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    /// <summary>
    /// The force goes straight into velocity with no mass or time step, unlike Unity's default
    /// force mode.
    /// </summary>
    public void AddForce(Vector3 force) => velocity = velocity + force;
}

public class Collider : Component { }
public class Collision { public Collider collider; }

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory, unlike Unity, which keeps them between runs.
    /// </summary>
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Application
{
    public static int loadedLevel;
    public static void LoadLevel(int index) => loadedLevel = index;
}

// A stand-in for the Unity engine (see the README), written from the game's calls, not from Unity's code.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public string name;

    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;
    public static void Destroy(Object obj, float t = 0) => Engine.kills.Add((obj, Time.now + t));
    public static T[] FindObjectsOfType<T>() => Engine.Live<T>().ToArray();
    public static T FindObjectOfType<T>() => Engine.Live<T>().FirstOrDefault();

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var o = (GameObject)original;
        var copy = new GameObject(o.name + "(Clone)");
        // Only the components after the Transform are shallow-copied, and the children and the
        // rotation are left out. Unity copies the whole hierarchy and points references inside it
        // at the copies.
        foreach (var c in o.comps.Skip(1)) copy.Attach((Component)c.MemberwiseClone());
        copy.transform.position = position;
        return copy;
    }
}

public class GameObject : Object
{
    internal List<Component> comps = new();
    public Transform transform;
    public int layer;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        Attach(new Transform());
        Engine.objects.Add(this);
    }

    internal bool On => activeSelf && !destroyed && (!transform.parent || transform.parent.gameObject.On);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public static GameObject Find(string name) => Engine.objects.Find(g => g.On && g.name == name);
    /// <summary>
    /// A message that no component handles is ignored here, while Unity by default logs an error
    /// for it.
    /// </summary>
    public void SendMessage(string methodName, object value = null) => comps.OfType<MonoBehaviour>().ToList().ForEach(m => m.Call(methodName, value));

    // stand-in call: the host puts components on it
    public GameObject With(params Component[] components)
    {
        Array.ForEach(components, Attach);
        return this;
    }

    internal void Attach(Component c)
    {
        (c.gameObject, c.stage) = (this, 0);
        if (c is not Transform t) comps.Add(c);
        else if (transform) comps[0] = transform = t; // a RectTransform
        else comps.Add(transform = t);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal int stage; // 0 new, 1 awake, 2 started
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component { public bool enabled = true; }

public class Transform : Component
{
    internal List<Transform> kids = new();
    public Transform parent { get; private set; }
    public Vector3 localPosition, localScale = new(1, 1, 1);
    public int childCount => kids.Count;
    public Transform GetChild(int index) => kids[index];
    public Transform Find(string n) => kids.Find(k => k.gameObject.name == n);

    public void SetParent(Transform p)
    {
        parent?.kids.Remove(this);
        (parent = p)?.kids.Add(this);
    }

    // a child keeps its offset, scaled by the parent's scale (1 or -1 here)
    public Vector3 position
    {
        get => parent ? parent.position + Vector3.Scale(localPosition, parent.localScale) : localPosition;
        set => localPosition = parent ? Vector3.Scale(value - parent.position, parent.localScale) : value;
    }
}

public class RectTransform : Transform { }

public class MonoBehaviour : Behaviour
{
    internal void Call(string methodName, object value = null)
    {
        var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { value } : null);
    }

    /// <summary>
    /// Routines here stop only when their component is destroyed; Unity also stops them when the
    /// object is deactivated.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        for (Call(methodName); repeatRate >= 0; Call(methodName)) yield return new WaitForSeconds(repeatRate);
    }
}

public record WaitForSeconds(float seconds);

public static class Time
{
    internal static double now;
    public static float deltaTime { get; internal set; }
    public static float fixedDeltaTime = .02f, timeScale = 1;
}

// The stand-in's entry point: the host runs frames of 1/60 s.
public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<(Object obj, double due)> kills = new();
    static List<(MonoBehaviour by, IEnumerator routine, double due, int frame)> jobs = new();
    static int frame;
    static double fixedTime;

    public static void Run(float seconds)
    {
        for (int n = Math.Max(1, (int)Math.Round(seconds * 60)); n > 0; n--) Frame(1 / 60f * Time.timeScale);
    }

    internal static List<T> Live<T>() => objects.Where(g => g.On).SelectMany(g => g.comps).OfType<T>().ToList();

    internal static void Resume(MonoBehaviour by, IEnumerator routine)
    {
        if (routine.MoveNext()) jobs.Add((by, routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
    }

    static void Frame(float dt)
    {
        SceneManagement.SceneManager.Next();
        frame++;
        Time.now += Time.deltaTime = dt;
        // Awake and Start both wait for the next frame here. Unity calls Awake as soon as the
        // component is made or its object first becomes active.
        foreach (var m in Live<MonoBehaviour>().Where(m => m.stage == 0)) { m.stage = 1; m.Call("Awake"); }
        foreach (var m in Live<MonoBehaviour>().Where(m => m.stage == 1)) { m.stage = 2; m.Call("Start"); }
        for (fixedTime += dt; fixedTime > Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
        {
            Time.deltaTime = Time.fixedDeltaTime;
            Live<MonoBehaviour>().ForEach(m => m.Call("FixedUpdate"));
            Physics2D.Step(Time.fixedDeltaTime);
        }
        Time.deltaTime = dt;
        // enabled is never checked here, so disabled behaviours still get Start, FixedUpdate and
        // Update; Unity skips them.
        Live<MonoBehaviour>().ForEach(m => m.Call("Update"));
        var due = jobs.Where(j => j.frame < frame && j.due < Time.now + 1e-6).ToList();
        jobs.RemoveAll(due.Contains);
        due.Where(j => !j.by.destroyed).ToList().ForEach(j => Resume(j.by, j.routine));
        Camera.Look();
        var dead = kills.FindAll(k => k.due < Time.now + 1e-6);
        kills.RemoveAll(dead.Contains);
        dead.ForEach(k => Kill(k.obj));
    }

    static void Kill(Object o)
    {
        o.destroyed = true;
        if (o is not GameObject g) return;
        objects.Remove(g);
        g.comps.ForEach(c => c.destroyed = true);
        g.transform.kids.ForEach(k => Kill(k.gameObject));
    }

    internal static void Clear()
    {
        objects.ToList().ForEach(Kill);
        (jobs, kills, Physics2D.contacts, fixedTime) = (new(), new(), new(), 0);
    }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();
    /// <summary>
    /// Values live only in memory here and are gone when the process ends; Unity keeps them between
    /// runs.
    /// </summary>
    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => ints[key] = value;
    public static void DeleteAll() => ints.Clear();
}

public enum KeyCode { Space }

public static class Input
{
    static readonly HashSet<KeyCode> held = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);

    // stand-in call
    public static void SetKey(KeyCode key, bool down)
    {
        if (down) held.Add(key);
        else held.Remove(key);
    }
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public class SerializeField : Attribute { }

public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

public record struct Vector2(float x, float y)
{
    public static Vector2 up => new(0, 1);
    public float this[int i] { get => i == 0 ? x : y; set { if (i == 0) x = value; else y = value; } }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float d = Distance(current, target);
        return d <= maxDistanceDelta ? target : (Vector3)current + ((Vector3)target - current) * (maxDistanceDelta / d);
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
    static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static bool operator ==(Vector3 a, Vector3 b) => Dot(a - b, a - b) < 1e-10f; // within 1e-5
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    /// <summary>
    /// z is left out of the text here; Unity prints all three components.
    /// </summary>
    public override string ToString() => $"({x:f2}, {y:f2})";

    // a critically damped spring: from rest it does not pass target
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float omega = 2 / smoothTime, decay = MathF.Exp(-omega * Time.deltaTime);
        var change = current - target;
        var temp = (currentVelocity + change * omega) * Time.deltaTime;
        currentVelocity = (currentVelocity - temp * omega) * decay;
        return target + (change + temp) * decay;
    }
}

public struct Quaternion { public static Quaternion identity => default; }

public record struct Color(float r, float g, float b, float a)
{
    public static Color red => new(1, 0, 0, 1);
}

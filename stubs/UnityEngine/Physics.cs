// A stand-in for the Unity engine (see the README), written from the game's calls: physics, layers, camera, audio.
namespace UnityEngine;

public enum ForceMode2D { Impulse }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
    public float gravityScale = 1;
    public Vector2 position => transform.position;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force; // mass 1
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;
    internal virtual Vector2 Size => new(1, 1); // a circle's, as its square
    internal Vector2 Center => (Vector2)transform.position + offset;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new(1, 1);
    internal override Vector2 Size => size;
}

public class CircleCollider2D : Collider2D { }

public record Collision2D(GameObject gameObject);

public struct LayerMask
{
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new() { value = value };

    // the project's settings, copied beside the build's output
    static readonly string[] layers = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "TagManager.asset"))
        .SkipWhile(l => l.Trim() != "layers:").Skip(1).Select(l => l.Trim(' ', '-')).ToArray();

    public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
}

public static class Physics2D
{
    public static Vector2 gravity = new(0, -9.81f);
    internal static HashSet<(Collider2D, Collider2D)> contacts = new();

    static bool Overlap(Vector2 a, Vector2 sizeA, Vector2 b, Vector2 sizeB) =>
        Math.Abs(a.x - b.x) < (sizeA.x + sizeB.x) / 2 - 1e-4f && Math.Abs(a.y - b.y) < (sizeA.y + sizeB.y) / 2 - 1e-4f;
    static bool Overlap(Collider2D a, Collider2D b) => Overlap(a.Center, a.Size, b.Center, b.Size);
    static bool HasBody(Collider2D c) => c.GetComponent<Rigidbody2D>();
    static List<Collider2D> Enabled() => Engine.Live<Collider2D>().FindAll(c => c.enabled);

    /// <summary>
    /// angle is ignored here, while Unity rotates the box by it.
    /// </summary>
    public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
        Enabled().Find(c => (layerMask >> c.gameObject.layer & 1) == 1 && Overlap(point, size, c.Center, c.Size));

    // gravity; a move along x, then y, undone where a solid with no body stops it; the contacts and their messages
    internal static void Step(float dt)
    {
        var all = Enabled();
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (var body in Engine.Live<Rigidbody2D>())
        {
            if (!body.isKinematic) body.velocity += gravity * body.gravityScale * dt;
            var solid = all.FindAll(c => c.gameObject == body.gameObject && !c.isTrigger && !body.isKinematic);
            for (int axis = 0; axis < 2; axis++)
            {
                Vector2 from = body.transform.position, to = from;
                to[axis] += body.velocity[axis] * dt;
                body.transform.position = to;
                // Only solids with no body stop a move here, so two bodies pass through each
                // other; in Unity they collide.
                var hits = (from c in solid from o in all where !o.isTrigger && !HasBody(o) && Overlap(c, o) select (c, o)).ToList();
                if (hits.Count == 0) continue;
                body.transform.position = from;
                body.velocity[axis] = 0;
                now.UnionWith(hits);
            }
        }
        for (int i = 0; i < all.Count; i++)
            for (int j = i + 1; j < all.Count; j++)
                if (all[i].gameObject != all[j].gameObject && (HasBody(all[i]) || HasBody(all[j])) && Overlap(all[i], all[j]))
                    now.Add(HasBody(all[i]) ? (all[i], all[j]) : (all[j], all[i])); // the one on a body first
        // No Exit messages and no OnCollisionStay2D are sent here, unlike Unity, so a contact that
        // ends goes unreported.
        foreach (var (a, b) in now)
        {
            bool trigger = a.isTrigger || b.isTrigger, stay = contacts.Contains((a, b));
            if (stay && !trigger) continue;
            var message = !trigger ? "OnCollisionEnter2D" : stay ? "OnTriggerStay2D" : "OnTriggerEnter2D";
            a.gameObject.SendMessage(message, trigger ? b : new Collision2D(b.gameObject));
            b.gameObject.SendMessage(message, trigger ? a : new Collision2D(a.gameObject));
        }
        contacts = now;
    }
}

public class Camera : Behaviour
{
    public float orthographicSize = 5;
    public static Camera main => Engine.Live<Camera>().Find(c => c.CompareTag("MainCamera"));

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        var d = (position - transform.position) * (Screen.height / 2f / orthographicSize);
        // z is 0 here; Unity gives the distance from the camera.
        return new Vector3(Screen.width / 2 + d.x, Screen.height / 2 + d.y);
    }

    // a renderer is visible while its object's position is in the main camera's view
    internal static void Look()
    {
        var cam = main;
        foreach (var r in Engine.Live<Renderer>())
        {
            var p = cam ? cam.WorldToScreenPoint(r.transform.position) : new Vector3(-1, 0);
            bool seen = p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
            if (seen != r.isVisible) r.gameObject.SendMessage((r.isVisible = seen) ? "OnBecameVisible" : "OnBecameInvisible");
        }
    }
}

public static class Screen { public const int width = 1920, height = 1080; }

public class Material { public Vector2 mainTextureOffset; }

public class Renderer : Component
{
    public Material material = new();
    public string sortingLayerName;
    public int sortingOrder;
    internal bool isVisible;
}

public class MeshRenderer : Renderer { }

public class SpriteRenderer : Renderer { public Color color = new(1, 1, 1, 1); }

public class Sprite : Object { } // blank placeholder

public static class Gizmos { public static Color color; public static void DrawWireCube(Vector3 center, Vector3 size) { } }

public class Animator : Behaviour
{
    readonly Dictionary<int, object> values = new();
    /// <summary>
    /// string.GetHashCode differs from one run of the process to the next, so these ids are not
    /// fixed as Unity's are.
    /// </summary>
    public static int StringToHash(string name) => name.GetHashCode();
    public void SetFloat(string name, float value) => values[StringToHash(name)] = value;
    public void SetBool(string name, bool value) => values[StringToHash(name)] = value;
    public void SetTrigger(string name) => SetTrigger(StringToHash(name));
    public void SetTrigger(int id) => values[id] = true;
    public float GetFloat(string name) => values.GetValueOrDefault(StringToHash(name)) as float? ?? 0;
    public bool GetBool(string name) => values.GetValueOrDefault(StringToHash(name)) is true;
}

public class AudioClip : Object // blank placeholder
{
    internal float length;
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
        new() { name = name, length = (float)lengthSamples / frequency };
}

public class AudioSource : Behaviour
{
    double end;
    public AudioClip clip;
    public bool isPlaying => Time.now < end;

    public void Play()
    {
        end = Time.now + clip.length;
        PlayOneShot(clip);
    }

    public void PlayOneShot(AudioClip clip) => Console.WriteLine("plays " + clip.name); // the speaker
}

// Stand-in for the Unity engine: only what src/, the SimpleGesture replacement and the example call.
// No rendering. A frame, 60 a second: Start of new scripts, physics, Update, due coroutines, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Unlike Unity's Vector3 this has no z, only x and y.
/// </summary>
public struct Vector3
{
    public float x, y;
    public Vector3(float x, float y) { this.x = x; this.y = y; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 right => new(1, 0);
    public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
    public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Quaternion { public static Quaternion identity; }

public enum KeyCode { None, Escape }

public class Object
{
    internal static List<GameObject> dead = new();
    public string name;

    public static void Destroy(GameObject o) => dead.Add(o);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var o = new GameObject(original.name) { tag = original.tag };
        // Only the original's own components, after its Transform, are copied shallowly; children
        // are not, whereas Unity's Instantiate clones the whole hierarchy.
        o.components.AddRange(original.components.Skip(1).Select(c => (Component)c.MemberwiseClone()));
        o.components.ForEach(c => c.gameObject = o);
        o.transform.position = position;
        return o;
    }
}

public class GameObject : Object
{
    public static List<GameObject> all = new();
    internal List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;
    public bool enabled = true;
    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    /// <summary>
    /// Always (0, 1), ignoring rotation, unlike Unity, where up follows the object's rotation.
    /// </summary>
    public Vector3 up => new(0, 1);
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float mass = 1, gravityScale = 1;
    public void AddForce(Vector2 force) => velocity = (Vector3)velocity + force * (0.02f / mass);
}

// A box centred on its object.
public class Collider2D : Component
{
    public Vector2 size;
    public bool isTrigger;
}

public class Collision2D { public GameObject gameObject; }

public class AudioClip : Object { }

public class AudioSource : Component
{
    /// <summary>
    /// Prints the clip's name and ignores the volume, where Unity plays the sound.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volume) => Console.WriteLine("sound: " + clip.name);
}

public class WaitForSeconds(float seconds) { public float seconds = seconds; }

public class MonoBehaviour : Component
{
    internal bool started;
    internal object Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    public void StartCoroutine(IEnumerator routine) => Application.Resume(this, routine);
}

public static class Application
{
    public static int loadedLevel;
    public static Action levelLoader;
    public static bool quit;
    static bool load;
    static int frame;
    static List<(MonoBehaviour owner, IEnumerator routine, int at)> routines = new();
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    /// <summary>
    /// The level number is ignored: at the end of the frame every object is cleared and levelLoader
    /// runs, where Unity would load the scene with that index.
    /// </summary>
    public static void LoadLevel(int level) => load = true;
    public static void Quit() => quit = true;

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((owner, routine, frame + (routine.Current is WaitForSeconds w ? (int)(w.seconds * 60 + 0.99) : 1)));
    }

    public static void Frame()
    {
        frame++;
        var objects = GameObject.all.ToList();
        var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var s in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
        {
            s.started = true;
            if (s.Call("Start") is IEnumerator routine) Resume(s, routine);
        }
        Physics(objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList());
        foreach (var s in scripts.Where(s => s.started && s.gameObject.activeInHierarchy)) s.Call("Update");
        foreach (var r in routines.Where(r => r.at <= frame).ToList())
        {
            routines.Remove(r);
            Resume(r.owner, r.routine);
        }
        GameObject.all.RemoveAll(Object.dead.Contains);
        Object.dead.Clear();
        Input.key = KeyCode.None;
        Input.mouseDown = Input.mouseUp = false;
        if (load)
        {
            load = false;
            GameObject.all.Clear();
            levelLoader();
        }
        routines.RemoveAll(r => !GameObject.all.Contains(r.owner.gameObject));
    }

    static void Physics(List<Component> components)
    {
        foreach (var b in components.OfType<Rigidbody2D>())
        {
            b.velocity.y -= 9.81f * b.gravityScale / 60;
            b.transform.position += b.velocity * (1 / 60f);
        }
        var colliders = components.OfType<Collider2D>().Where(c => c.enabled).ToList();
        var touching = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Rigidbody2D ba = Body(a), bb = Body(b);
                Vector3 pa = a.transform.position, pb = b.transform.position;
                if (ba == null && bb == null || Math.Abs(pa.x - pb.x) >= (a.size.x + b.size.x) / 2
                    || Math.Abs(pa.y - pb.y) >= (a.size.y + b.size.y) / 2) continue;
                touching.Add((a, b));
                bool trigger = a.isTrigger || b.isTrigger;
                if (!trigger)
                {
                    // The moving body is put back on top of the other, and its fall stops.
                    var (moving, other, body) = ba != null ? (a, b, ba) : (b, a, bb);
                    body.transform.position += new Vector3(0, other.transform.position.y + (other.size.y + moving.size.y) / 2 - moving.transform.position.y);
                    if (body.velocity.y < 0) body.velocity.y = 0;
                }
                if (!contacts.Contains((a, b)))
                    foreach (var (to, from) in new[] { (a, b), (b, a) })
                        Send(to, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? from : new Collision2D { gameObject = from.gameObject });
            }
        contacts = touching;
    }

    static Rigidbody2D Body(Component c) =>
        c.gameObject.GetComponent<Rigidbody2D>() ?? (c.transform.parent == null ? null : Body(c.transform.parent));

    // A message reaches the scripts of the object and of its parents, as a Rigidbody2D's owner gets its colliders'.
    static void Send(Component to, string message, object arg)
    {
        for (var t = to.transform; t != null; t = t.parent)
            foreach (var s in t.gameObject.components.OfType<MonoBehaviour>().ToList()) s.Call(message, arg);
    }
}

// What the host fed for this frame.
public static class Input
{
    public static KeyCode key;
    public static bool mouseDown, mouseUp;
    public static Vector3 mousePosition;
    public static bool GetKeyDown(KeyCode k) => k == key;
    public static bool GetMouseButtonDown(int button) => mouseDown;
    public static bool GetMouseButtonUp(int button) => mouseUp;
}

// Kept in a file in the working directory, written on every change.
public static class PlayerPrefs
{
    const string FileName = "PlayerPrefs.txt";

    static Dictionary<string, int> Read() => File.Exists(FileName)
        ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
    public static int GetInt(string key) => Read().GetValueOrDefault(key);
    public static void SetInt(string key, int value)
    {
        var all = Read();
        all[key] = value;
        File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
    }
    public static void Save() { }
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Handheld
{
    public static void Vibrate() => Console.WriteLine("the phone vibrates");
}

// Stand-in for the Unity engine: what the scripts call, and a host's frame step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class Object
{
    public string name;

    /// <summary>
    /// Removes the object and its children from the scene at once, unlike Unity, which defers the
    /// actual destruction to the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        if (obj.activeSelf && Engine.scene.Contains(obj)) obj.SendMessage("OnDisable");
        if (Engine.scene.Remove(obj))
            foreach (var child in Engine.scene.FindAll(g => g.transform.parent == obj.transform)) Destroy(child);
    }

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    // References to the original's components point to the copy's.
    public static Transform Instantiate(Transform original, Vector3 position, Quaternion rotation)
    {
        // Copies only the original's own components, not its children, and calls Awake but not
        // OnEnable, unlike Unity's Instantiate, which copies the whole hierarchy.
        var copy = new GameObject(original.gameObject.name) { tag = original.gameObject.tag };
        copy.components.Clear();
        var copies = original.gameObject.components.ToDictionary(c => c, c => copy.Add((Component)c.MemberwiseClone()));
        foreach (var clone in copies.Values)
            foreach (var field in clone.GetType().GetFields(Engine.Members))
                if (field.GetValue(clone) is Component c && copies.ContainsKey(c)) field.SetValue(clone, copies[c]);
        copy.transform.position = position;
        copy.SendMessage("Awake");
        return copy.transform;
    }

    public static T[] FindObjectsOfType<T>() => Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    public readonly List<Component> components = new();
    public string tag;
    public bool activeSelf = true;
    internal bool kept;

    public GameObject(string name) { this.name = name; Add(new Transform()); Engine.scene.Add(this); }

    public Transform transform => GetComponent<Transform>();
    /// <summary>
    /// Finds inactive objects too, unlike Unity, which returns only active ones.
    /// </summary>
    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
    public T AddComponent<T>() where T : Component, new() => Engine.Call(Add(new T()), "Awake");
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;

    internal T Add<T>(T component) where T : Component { component.gameObject = this; components.Add(component); return component; }

    public void SetActive(bool value) { if (activeSelf && !value) SendMessage("OnDisable"); activeSelf = value; }

    public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => Engine.Call(c, methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
}

public class MonoBehaviour : Component { internal bool started; }
public class Collider2D : Component { }
public class Rigidbody2D : Component { public Vector2 velocity; public float gravityScale = 1; }
public class Renderer : Component { public Material material = new(); }
public class SpriteRenderer : Renderer { public Color color = new(1, 1, 1, 1); }

public class ParticleSystem : Component { public int played; public void Play() => played++; }
public class AudioSource : Component { public int played; public void Play() => played++; }
public class Animator : Component { public string played; public void Play(string stateName) => played = stateName; }

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// Setting parent here leaves position unchanged, and children never follow their parent's
    /// moves, unlike Unity, where a child's world position follows its parent.
    /// </summary>
    public Transform parent;
    public void Translate(Vector3 translation) => position += translation;
}

public class Material : Dictionary<string, Vector2>
{
    public Vector2 GetTextureOffset(string name) => this.GetValueOrDefault(name);
    public void SetTextureOffset(string name, Vector2 value) => this[name] = value;
}

public record struct Vector2(float x, float y);
public record struct Color(float r, float g, float b, float a);
public struct Quaternion { public static Quaternion identity; }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float value => (float)random.NextDouble();
    public static float Range(float min, float max) => min + value * (max - min);
}

public static class Time { public static float deltaTime, time; }
public static class Mathf { public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length; }
public static class Application { public static bool quitRequested; public static void Quit() => quitRequested = true; }

// The host's side: the scene, frames, serialized fields.
public static class Engine
{
    public static readonly List<GameObject> scene = new();
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    internal static T Call<T>(T target, string name, object value = null)
    {
        var method = target.GetType().GetMethod(name, Members);
        method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
        return target;
    }

    // Starts, then Updates, then bodies move and fall by gravityScale.
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (var message in new[] { "Start", "Update" })
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
                if (scene.Contains(script.gameObject) && script.started == (message == "Update"))
                    Call(script, message).started = true;
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            body.velocity.y -= 9.81f * body.gravityScale * deltaTime;
            body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * deltaTime;
        }
    }

    public static T Set<T>(this T target, string field, object value) { target.GetType().GetField(field, Members).SetValue(target, value); return target; }
}

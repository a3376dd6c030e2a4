// Stand-in for the Unity engine's core: objects, components, transforms, the life cycle (Awake,
// Start, FixedUpdate, Update, coroutines, Invoke, Destroy), Instantiate, time, input and prefs.
// No renderer. The host (Unity's player) drives it through Engine: one frame is one Engine.step().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    static int lastId;
    internal readonly int id = ++lastId;
    internal bool destroyed;
    string _name;
    public virtual string name { get => _name; set => _name = value; }
    internal virtual bool dead => destroyed;

    static bool gone(Object o) => o is null || o.dead;
    public static bool operator ==(Object a, Object b) => gone(a) ? gone(b) : !gone(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !gone(o);
    public override bool Equals(object o) => o is Object u && this == u;
    public override int GetHashCode() => id;

    public static T Instantiate<T>(T original) where T : Object => Engine.clone(original, null, false, Vector3.zero, Quaternion.identity);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.clone(original, parent, false, Vector3.zero, Quaternion.identity);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.clone(original, null, true, position, rotation);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.clone(original, parent, true, position, rotation);

    public static void Destroy(Object o, float t = 0)
    {
      if (o)
        Engine.destroys.Add((o, Time.time + t));
    }

    public static void DontDestroyOnLoad(Object o)
    {
      GameObject g = o as GameObject ?? (o as Component)?.gameObject;
      while (g.transform.parent != null)
        g = g.transform.parent.gameObject;
      g.kept = true;
    }
  }

  public sealed class GameObject : Object
  {
    internal List<Component> comps = new List<Component>();
    bool active = true;
    internal bool kept;
    public string tag = "Untagged";

    public GameObject(string name = "GameObject") : this(name, false) { }

    internal GameObject(string name, bool rect)
    {
      this.name = name;
      attach(rect ? new RectTransform() : new Transform());
      Engine.objects.Add(this);
    }

    /// <summary>A UI object: its transform is a RectTransform, as Unity gives UI objects.</summary>
    public static GameObject ui(string name) => new GameObject(name, true);

    public Transform transform => (Transform)comps[0];
    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool v)
    {
      active = v;
      // Activation sends only Awake, and only to scripts not yet awoken; this stub has no OnEnable
      // or OnDisable, which Unity sends on each change.
      if (activeInHierarchy)
        Engine.wake(this);
    }

    internal void attach(Component c)
    {
      c.go = this;
      comps.Add(c);
    }

    public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>()
    {
      // Inactive children are searched too, whereas Unity's form without arguments returns a
      // component only from an active GameObject.
      T c = GetComponent<T>();
      foreach (Transform t in transform.children)
        if (c == null)
          c = t.gameObject.GetComponentInChildren<T>();
      return c;
    }

    public T GetComponentInParent<T>()
    {
      T c = GetComponent<T>();
      return c != null || transform.parent == null ? c : transform.parent.gameObject.GetComponentInParent<T>();
    }

    public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
      Component c = (Component)Activator.CreateInstance(type, true);
      attach(c);
      foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
        if (!comps.Any(r.type.IsInstanceOfType))
          AddComponent(r.type);
      if (activeInHierarchy)
        Engine.wake(this);
      return c;
    }
  }

  public class Component : Object
  {
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }
    public string tag { get => go.tag; set => go.tag = value; }
    internal override bool dead => destroyed || go == null || go.destroyed;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
  }

  public class Behaviour : Component
  {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool awoken, started;

    public void StartCoroutine(string methodName)
    {
      MethodInfo m = GetType().GetMethod(methodName, Engine.flags, null, Type.EmptyTypes, null);
      if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
    }

    public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

    void StartCoroutine(IEnumerator it, string name)
    {
      var r = new Engine.Routine { owner = this, name = name, it = it };
      if (Engine.advance(r))
        Engine.routines.Add(r);
    }

    public void StopCoroutine(string methodName)
    {
      foreach (var r in Engine.routines.Where(r => r.owner == this && r.name == methodName))
        r.stopped = true;
    }

    public void StopAllCoroutines()
    {
      foreach (var r in Engine.routines.Where(r => r.owner == this))
        r.stopped = true;
    }

    public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
  }

  public class Transform : Component
  {
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    internal Transform _parent;
    internal List<Transform> children = new List<Transform>();

    public Transform parent { get => _parent; set => SetParent(value); }
    public Transform GetChild(int i) => children[i];

    /// <summary>Keeps the local position and rotation, as Instantiate with a parent does.</summary>
    public void SetParent(Transform p)
    {
      _parent?.children.Remove(this);
      _parent = p;
      p?.children.Add(this);
    }

    public Vector3 position
    {
      get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
      set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
    }

    public Quaternion rotation
    {
      get => _parent == null ? localRotation : _parent.rotation * localRotation;
      set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
    }

    public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
    public Vector3 forward => rotation * Vector3.forward;
    public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
  }

  public class RectTransform : Transform
  {
    public Vector2 sizeDelta = new Vector2(100, 100);
    /// <summary>
    /// Anchors and pivot are not modelled: the anchored position is just the local x and y, and
    /// setting it zeroes the local z.
    /// </summary>
    public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
  }

  public class WaitForSeconds
  {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

  [AttributeUsage(AttributeTargets.Field)]
  public class SerializeField : Attribute { }

  public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class RequireComponent : Attribute
  {
    public Type type;
    public RequireComponent(Type type) { this.type = type; }
  }

  public static class Time
  {
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1;
  }

  public static class Random
  {
    static System.Random rnd = new System.Random();
    public static void InitState(int seed) => rnd = new System.Random(seed);
    /// <summary>
    /// Never reaches 1, so Range(float) never returns max, where Unity's value and float Range
    /// include the upper bound.
    /// </summary>
    public static float value => (float)rnd.NextDouble();
    public static int Range(int min, int max) => max <= min ? min : rnd.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * value;
  }

  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

  public enum KeyCode { None, Escape }

  public struct Touch
  {
    public Vector2 position;
    public TouchPhase phase;
  }

  public static class Input
  {
    internal static List<Touch> touches = new List<Touch>();
    internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int i) => touches[i];
    public static bool GetKey(KeyCode k) => keys.Contains(k);
  }

  public static class Screen
  {
    /// <summary>
    /// A fixed width, unlike Unity, which reports the real screen or window.
    /// </summary>
    public static int width => 1280;
  }

  public static class Application
  {
    public static bool quitRequested { get; internal set; }
    /// <summary>
    /// Only raises the flag for the host to read; the run goes on, unlike a Unity player, which
    /// closes.
    /// </summary>
    public static void Quit() => quitRequested = true;
  }

  public static class AudioListener
  {
    public static bool pause;
  }

  /// <summary>Plain key-value prefs in a text file (key, a tab, the value), written on every set.</summary>
  public static class PlayerPrefs
  {
    static Dictionary<string, string> values = new Dictionary<string, string>();
    static string path;

    public static void Load(string file)
    {
      path = file;
      values = File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
        : new Dictionary<string, string>();
    }

    public static bool HasKey(string key) => values.ContainsKey(key);
    public static string GetString(string key, string def = "") => values.TryGetValue(key, out string v) ? v : def;
    /// <summary>
    /// Values are kept as text, so GetInt also parses a key set with SetString, where Unity keeps
    /// ints and strings apart.
    /// </summary>
    public static int GetInt(string key, int def = 0) => int.TryParse(GetString(key), out int v) ? v : def;
    public static void SetInt(string key, int v) => SetString(key, v.ToString());

    public static void SetString(string key, string v)
    {
      values[key] = v;
      if (path != null)
        File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
    }
  }
}

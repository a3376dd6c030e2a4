// Stand-in for the Unity player loop: what the host calls to load scenes and run frames, and the
// life cycle the game's scripts run under. Scenes are builders the host registers by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class Engine
  {
    public const float frameTime = 0.02f;
    internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static string sceneName { get; private set; }
    public static int frameCount { get; private set; }
    public static event Action<string> sceneLoaded;

    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
    internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
    internal static List<Routine> routines = new List<Routine>();
    internal static string pendingScene;
    static int holding;
    static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

    internal class Routine
    {
      public MonoBehaviour owner;
      public string name;
      public IEnumerator it;
      public float wakeAt;
      public int wakeFrame;
      public bool stopped;
    }

    /// <summary>Components of type T on the active objects of the scene and the kept ones, in creation order.</summary>
    public static IEnumerable<T> active<T>() => objects.Where(g => g.activeInHierarchy).ToList().SelectMany(g => g.comps).OfType<T>();

    /// <summary>Unity's reset between runs: no objects, time at zero, no quit asked.</summary>
    public static void reset()
    {
      foreach (GameObject g in objects.ToList())
        kill(g);
      destroys.Clear(); invokes.Clear(); routines.Clear();
      pendingScene = null; sceneName = null;
      Time.time = 0; Time.timeScale = 1; AudioListener.pause = false; Application.quitRequested = false;
      Input.touches.Clear(); Input.keys.Clear();
    }

    public static void loadScene(string name)
    {
      foreach (GameObject g in objects.Where(g => !g.kept).ToList())
        kill(g);
      sceneName = name;
      holding++;
      scenes[name]();
      holding--;
      foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
        if (g.activeInHierarchy)
          wake(g);
      sceneLoaded?.Invoke(name);
    }

    /// <summary>Input for the next frame.</summary>
    public static void touch(TouchPhase phase, float x, float y) => Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
    public static void key(KeyCode k) => Input.keys.Add(k);

    public static void step()
    {
      frameCount++;
      Time.deltaTime = frameTime * Time.timeScale;
      Time.time += Time.deltaTime;
      List<MonoBehaviour> mbs = active<MonoBehaviour>().ToList();
      foreach (MonoBehaviour m in mbs.Where(m => !m.started))
      {
        m.started = true;
        send(m, "Start");
      }
      // Physics and FixedUpdate run exactly once per frame on the frame's own deltaTime, not on
      // Unity's fixed step, which may run several times or not at all in a frame.
      if (Time.timeScale > 0)
      {
        foreach (MonoBehaviour m in mbs)
          if (live(m))
            send(m, "FixedUpdate");
        Physics.step(Time.deltaTime);
      }
      // Start, FixedUpdate and Update ignore the enabled flag here, unlike Unity, which skips
      // disabled behaviours.
      foreach (MonoBehaviour m in mbs)
        if (live(m))
          send(m, "Update");
      foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
      {
        invokes.Remove(i);
        if (i.owner)
          send(i.owner, i.method);
      }
      foreach (Routine r in routines.ToList())
        if (!r.stopped && live(r.owner) && r.wakeFrame <= frameCount && r.wakeAt <= Time.time && !advance(r))
          r.stopped = true;
      routines.RemoveAll(r => r.stopped || !live(r.owner));
      endFrame();
      Input.touches.Clear();
      Input.keys.Clear();
    }

    static bool live(MonoBehaviour m) => m && m.gameObject.activeInHierarchy;

    /// <summary>Destroys that are due and a scene load that was asked for.</summary>
    public static void endFrame()
    {
      foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
      {
        destroys.Remove(d);
        if (d.obj is GameObject g)
          kill(g);
        else
          d.obj.destroyed = true;
      }
      if (pendingScene != null)
      {
        string s = pendingScene;
        pendingScene = null;
        loadScene(s);
      }
    }

    /// <summary>
    /// No OnDisable or OnDestroy is sent here, unlike Unity.
    /// </summary>
    static void kill(GameObject g)
    {
      g.destroyed = true;
      objects.Remove(g);
      g.transform.SetParent(null);
      foreach (Transform c in g.transform.children.ToList())
        kill(c.gameObject);
    }

    internal static bool advance(Routine r)
    {
      if (!r.it.MoveNext())
        return false;
      r.wakeFrame = frameCount + 1;
      // Only WaitForSeconds waits past the next frame; any other yielded value, a nested
      // IEnumerator included, waits just one frame, where Unity would first run a nested
      // enumerator to its end.
      r.wakeAt = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
      return true;
    }

    internal static void wake(GameObject g)
    {
      if (holding > 0 || !g.activeInHierarchy)
        return;
      foreach (MonoBehaviour m in g.comps.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
      {
        m.awoken = true;
        send(m, "Awake");
      }
      foreach (Transform t in g.transform.children.ToList())
        wake(t.gameObject);
    }

    /// <summary>Calls a message the script declares, if it does; an exception is logged, as Unity does.</summary>
    internal static void send(MonoBehaviour m, string message, object arg = null)
    {
      Type t = m.GetType();
      if (!methods.TryGetValue((t, message), out MethodInfo mi))
      {
        for (Type b = t; mi == null && b != typeof(MonoBehaviour); b = b.BaseType)
          mi = b.GetMethod(message, flags | BindingFlags.DeclaredOnly);
        methods[(t, message)] = mi;
      }
      try
      {
        mi?.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg });
      }
      catch (TargetInvocationException e)
      {
        Console.Error.WriteLine($"error in {t.Name}.{message}: {e.InnerException}");
      }
    }

    internal static void sendAll(GameObject g, string message, object arg)
    {
      foreach (MonoBehaviour m in g.comps.OfType<MonoBehaviour>().ToList())
        if (live(m))
          send(m, message, arg);
    }

    internal static T clone<T>(T original, Transform parent, bool place, Vector3 pos, Quaternion rot) where T : Object
    {
      GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
      var map = new Dictionary<Object, Object>();
      holding++;
      GameObject copy = copyTree(src, map);
      // Copies are shallow: only arrays are cloned, and references into the copied tree are
      // remapped, so a List field is shared by original and clone, where Unity copies serialized
      // lists.
      foreach (var pair in map.Where(p => p.Key is Component).ToList())
        foreach (FieldInfo f in fields(pair.Key.GetType()))
          f.SetValue(pair.Value, remap(f.GetValue(pair.Key), map));
      holding--;
      copy.name = src.name + "(Clone)";
      copy.transform.SetParent(parent);
      if (place)
      {
        copy.transform.position = pos;
        copy.transform.rotation = rot;
      }
      wake(copy);
      return (T)map[original];
    }

    static GameObject copyTree(GameObject src, Dictionary<Object, Object> map)
    {
      var g = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, kept = false };
      g.SetActive(src.activeSelf);
      map[src] = g;
      map[src.transform] = g.transform;
      foreach (Component c in src.comps.Skip(1))
      {
        Component n = (Component)Activator.CreateInstance(c.GetType(), true);
        g.attach(n);
        map[c] = n;
      }
      foreach (Transform t in src.transform.children)
        copyTree(t.gameObject, map).transform.SetParent(g.transform);
      return g;
    }

    static IEnumerable<FieldInfo> fields(Type t)
    {
      for (; t != typeof(Component) && t != null; t = t.BaseType)
        foreach (FieldInfo f in t.GetFields(flags | BindingFlags.DeclaredOnly))
          if (f.IsPublic && !f.IsInitOnly || f.IsDefined(typeof(SerializeField)))
            yield return f;
    }

    static object remap(object v, Dictionary<Object, Object> map)
    {
      if (v is Object o)
        return map.TryGetValue(o, out Object n) ? n : o;
      if (v is Array a)
      {
        Array n = (Array)a.Clone();
        for (int i = 0; i < a.Length; i++)
          n.SetValue(remap(a.GetValue(i), map), i);
        return n;
      }
      return v;
    }
  }
}

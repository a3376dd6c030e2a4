// Stand-in for the Unity engine's animation, audio, particles, sprites, UI and scene loading: they
// keep their state so a run or a test can see it; nothing is drawn or heard, and PlayOneShot
// prints the clip's name unless AudioListener is paused.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Animator : Behaviour
  {
    Dictionary<string, object> values = new Dictionary<string, object>();
    public string state { get; private set; }
    public void SetFloat(string name, float v) => values[name] = v;
    public void SetBool(string name, bool v) => values[name] = v;
    public void SetInteger(string name, int v) => values[name] = v;
    public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
    public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
    public int GetInteger(string name) => values.TryGetValue(name, out object v) ? (int)v : 0;
    public void CrossFade(string stateName, float transitionDuration) => state = stateName;
  }

  public class AudioClip : Object { }

  public class Sprite : Object { }

  public class AudioSource : Behaviour
  {
    public void PlayOneShot(AudioClip clip, float volumeScale)
    {
      if (clip && !AudioListener.pause)
        Console.WriteLine("sound: " + clip.name);
    }
  }

  public class ParticleSystem : Component
  {
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
  }
}

namespace UnityEngine.UI
{
  public class Graphic : Behaviour
  {
    public Color color = new Color(1, 1, 1);
    public RectTransform rectTransform => (RectTransform)transform;
  }

  public class Text : Graphic
  {
    public string text = "";
  }

  public class Image : Graphic
  {
    public Sprite sprite;
  }

  public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
  public enum LoadSceneMode { Single, Additive }

  public static class SceneManager
  {
    /// <summary>As in Unity, the load completes at the end of the frame.</summary>
    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.pendingScene = sceneName;
  }
}

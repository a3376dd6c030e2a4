// The start: plays the part of Unity's player. It loads the splash scene, runs frames and reads
// typed commands, one a line, until input ends or the game asks to quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
  public static void Main()
  {
    Engine.sceneLoaded += name => Console.WriteLine("scene: " + name);
    start(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "game.prefs");
    string line;
    while (!Application.quitRequested && (line = Console.ReadLine()) != null)
      execute(line);
  }

  public static void start(string prefsFile)
  {
    PlayerPrefs.Load(prefsFile);
    Engine.reset();
    Scenes.register();
    Engine.loadScene("Splash");
  }

  /// <summary>click Type.method [arg] | touch began|moved|ended x y | key Escape | wait S | show</summary>
  public static void execute(string line)
  {
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0)
      return;
    switch (w[0])
    {
      case "click":
        click(w[1], w.Length > 2 ? string.Join(" ", w.Skip(2)) : null);
        break;
      case "touch":
        Engine.touch(Enum.Parse<TouchPhase>(w[1], true), number(w[2]), number(w[3]));
        frame();
        break;
      case "key":
        Engine.key(Enum.Parse<KeyCode>(w[1], true));
        frame();
        break;
      case "wait":
        for (float t = 0; t < number(w[1]) && !Application.quitRequested; t += Engine.frameTime)
          frame();
        break;
      case "show":
        show();
        break;
      default:
        Console.WriteLine("commands: click Type.method [arg], touch began|moved|ended x y, key Escape, wait S, show");
        break;
    }
  }

  static float number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

  static void frame()
  {
    Engine.step();
    if (Application.quitRequested)
      Console.WriteLine("quit asked");
  }

  /// <summary>A button's onClick: the public method on the active component of that type.</summary>
  static void click(string target, string arg)
  {
    string[] tm = target.Split('.');
    MonoBehaviour c = Engine.active<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == tm[0]);
    MethodInfo mi = c?.GetType().GetMethod(tm[1]);
    if (mi == null)
    {
      Console.WriteLine("no active " + target);
      return;
    }
    try
    {
      mi.Invoke(c, mi.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
    }
    catch (TargetInvocationException e)
    {
      Console.WriteLine("error: " + e.InnerException);
    }
    // The click's frame ends (a scene asked for loads) and the next frame runs.
    Engine.endFrame();
    frame();
  }

  static void show()
  {
    Console.WriteLine("scene " + Engine.sceneName);
    foreach (UnityEngine.UI.Text t in Engine.active<UnityEngine.UI.Text>())
      Console.WriteLine("  " + t.name + ": " + t.text);
    foreach (UnityEngine.UI.Image i in Engine.active<UnityEngine.UI.Image>())
      Console.WriteLine("  " + i.name + " width " + i.rectTransform.sizeDelta.x);
  }
}

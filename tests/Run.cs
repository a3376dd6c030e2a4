using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Starts the host on a fresh prefs file and reads what a player would see.</summary>
static class Run
{
  public static string prefs;

  /// <summary>The first launch, then the main menu; extra prefs lines (key, tab, value) go in first.</summary>
  public static void start(params string[] prefsLines)
  {
    prefs = Path.GetTempFileName();
    File.WriteAllLines(prefs, prefsLines);
    Random.InitState(7);
    Host.start(prefs);
    Host.execute("wait 2.1");
  }

  /// <summary>Into Play, past the first weapon change, standing at the start with no zombies yet.</summary>
  public static void play(params string[] prefs)
  {
    start(prefs);
    cmd("click CharacterSelect.gameStart", "wait 1.3");
  }

  public static void cmd(params string[] lines)
  {
    foreach (string l in lines)
      Host.execute(l);
  }

  public static string text(string name) => Engine.active<Text>().First(t => t.name == name).text;

  public static bool shows(string name) => Engine.active<Text>().Any(t => t.name == name);

  public static T one<T>() => Engine.active<T>().First();

  /// <summary>One of the road's zombies, placed z ahead of the player.</summary>
  public static Zombie zombieAhead(float z)
  {
    GameObject g = Object.Instantiate(RoadManager.instance.roadList[0].GetComponent<Road>().zl[0], PlayerManager.instance.getPlayerPosition() + new Vector3(0, 0, z), Quaternion.identity);
    return g.GetComponent<Zombie>();
  }
}

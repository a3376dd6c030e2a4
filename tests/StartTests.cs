/*
 * Checks launch, menu and kept objects: first-run prefs seeding, the menu preview and buttons, the
 * leaderboard, quitting, and single managers after returning through Splash.
 */
using System.IO;
using System.Linq;
using AppAdvisory.social;
using UnityEngine;
using Xunit;

public class StartTests
{
  [Fact]
  public void firstLaunchSeedsOnceThenOpensTheMenu()
  {
    // A first launch writes these defaults into the prefs file.
    Run.start();
    Assert.Equal("Character", Engine.sceneName);
    Assert.Equal("0", Run.text("bestScore"));
    Assert.Equal("0", Run.text("coin"));
    string[] file = File.ReadAllLines(Run.prefs);
    Assert.Contains("survivor01\tyes", file);
    Assert.Contains("curcharac\tsurvivor01", file);
    Assert.Contains("curvehicle\tno", file);
    Assert.Contains("doctor\tno", file);

    // The added coins and owned doctor must survive a restart rather than be reseeded.
    File.WriteAllLines(Run.prefs, file.Append("mycoin\t120").Select(l => l.Replace("doctor\tno", "doctor\tyes")));
    Host.start(Run.prefs);
    Host.execute("wait 2.1");
    Assert.Equal("120", Run.text("coin"));
    Assert.Contains("doctor\tyes", File.ReadAllLines(Run.prefs));
  }

  [Fact]
  public void menuShowsTheChoicesAndOpensEachScreen()
  {
    Run.start("curcharac\tdoctor", "curvehicle\teastern");
    Player p = Run.one<Player>();
    Assert.Equal("doctor", (string)p.codename);
    // The menu preview is a non-playing doctor without gravity, idle with a pistol.
    Assert.True(p.notPlay);
    Assert.False(p.GetComponent<Rigidbody>().useGravity);
    Assert.Equal(Player.State.Idle, p.curState);
    Assert.Equal(WeaponType.Pistol, p.curWeapon.weaponType);
    HoverCarControl car = Run.one<HoverCarControl>();
    Assert.True(car.isIdle);
    Assert.Equal(VehicleType.Eastern, DataManager.instance.getCurSelVehicleType());

    foreach (var (button, scene) in new[] { ("gameStart", "Play"), ("charSel", "CharSel"), ("vehicleSel", "VehicleSel"), ("shop", "Shop") })
    {
      Run.cmd("click CharacterSelect." + button);
      Assert.Equal(scene, Engine.sceneName);
      // Reloading Character resets the menu for the next button.
      Engine.loadScene("Character");
    }

    LeaderboardManager.scores.Clear();
    LeaderboardManager.ReportScore("board", 9);
    // Console output is captured to read the leaderboard call, and the old writer is restored
    // before asserting.
    var output = new StringWriter();
    TextWriter console = System.Console.Out;
    System.Console.SetOut(output);
    Run.cmd("click CharacterSelect.leaderboard");
    System.Console.SetOut(console);
    Assert.Contains("board, 9", output.ToString());
    // Escape on the menu requests quit.
    Run.cmd("key Escape");
    Assert.True(Application.quitRequested);
  }

  [Fact]
  public void keptObjectsStaySingleAndSmallPartsWork()
  {
    Run.start("curvehicle\teastern");
    Watchman w = Run.one<Watchman>();
    Transform pos = Run.one<ObjRotate>().transform;
    Run.cmd("wait 1");
    Assert.NotEqual(Quaternion.identity, pos.localRotation);

    // Returning through Splash must not duplicate DataManager or SoundManager, and the Watchman
    // must still exist.
    Engine.loadScene("Splash");
    Run.cmd("wait 2.1");
    Assert.Single(Engine.active<DataManager>());
    Assert.Single(Engine.active<SoundManager>());
    Assert.True(w);

    // Opening the shop leaves the preview holding a pistol, and Watchman.shutup requests quit.
    Run.cmd("click CharacterSelect.shop", "wait 0.1");
    Assert.Equal(WeaponType.Pistol, Run.one<Player>().curWeapon.weaponType);
    Run.cmd("click Watchman.shutup");
    Assert.True(Application.quitRequested);
  }
}

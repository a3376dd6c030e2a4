/*
 * Plays short sessions through Run and checks game rules against world state and HUD text. The
 * rules cover walking, pickups, zombie hits, roads, grenades, weapon slots, pausing and helper
 * items. Several tests turn off player.attackEnable so that only the action under test changes the
 * score.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
  static Player player => PlayerManager.instance.curCharacter;
  static ItemDropManager drops => ItemDropManager.instance;

  /// <summary>
  /// Drops the item on the player, optionally ahead on z, then waits briefly so the caller's
  /// asserts see the pickup.
  /// </summary>
  static void pick(GameObject item, float ahead = 0)
  {
    Object.Instantiate(item, player.transform.position + new Vector3(0, 0, ahead), Quaternion.identity);
    Run.cmd("wait 0.04");
  }

  [Fact]
  public void walkingForwardKillsZombiesAndPicksUpCoins()
  {
    Run.play();
    // Fifteen seconds of dragging the left pad must carry the player past 50 and push the back
    // wall beyond z 0.
    Run.cmd("click ManHud.leftPadDown", "touch moved 200 300", "wait 15");
    Assert.True(PlayerManager.instance.distance > 50);
    Assert.True(UIManager.instance.commonHud.score > 0);
    Assert.True(DataManager.instance.getCurCoin() > 0);
    Assert.Equal(DataManager.instance.getCurCoin().ToString(), Run.text("coin"));
    Assert.True(RoadManager.instance.backWall.transform.position.z > 0);
  }

  [Fact]
  public void pickupsFollowTheirRules()
  {
    Run.play();
    // Together these cases imply the pickup adds 50 capped at 100: 70 ends at 100 rather than 120,
    // and 20 ends at 70.
    player.health = 70;
    pick(drops.etcItem[0]);
    Assert.Equal(100f, (float)player.health);
    player.health = 20;
    pick(drops.etcItem[0]);
    Assert.Equal(70f, (float)player.health);

    pick(drops.grenade);
    Assert.Equal("x3", Run.text("grenades"));
    Assert.Contains(Engine.active<UnityEngine.UI.Text>(), t => t.text == "Grenade");

    // The first rifle fills the secondary slot, a second one refills it to 120 bullets, and a
    // shotgun then replaces it entirely.
    pick(drops.weaponGroup1[0]);
    Assert.Equal(WeaponType.Rifle, player.curWeapon.weaponType);
    Assert.Equal(WeaponSlot.Secondary, player.curWeapon.weaponSlot);
    pick(drops.weaponGroup1[0]);
    Assert.Equal(120, player.secWeapon.bulletCount);
    pick(drops.weaponGroup1[1]);
    Run.cmd("wait 0.02");
    Assert.Equal(WeaponType.Shotgun, player.secWeapon.weaponType);
    Assert.DoesNotContain(Engine.active<Weapon>(), w => w.weaponType == WeaponType.Rifle);

    // Dropped 5 ahead, the coin gets an extra half second before one coin is expected.
    pick(drops.coin, 5);
    Run.cmd("wait 0.5");
    Assert.Equal(1, (int)DataManager.instance.getCurCoin());
  }

  static int score => UIManager.instance.commonHud.score;

  static void horde(float ahead) => RoadManager.instance.genZoms(Engine.active<Road>().First(), player.transform.position, ahead);

  [Fact]
  public void zombiesTakeDamageDieOnceAndBite()
  {
    Run.play();
    player.attackEnable = false;
    Zombie z = Run.zombieAhead(30);
    Run.cmd("wait 0.02");
    // Hits of 20, 40 and 40 total 100: the zombie survives the first, is dead after the third, and
    // scores one kill.
    z.takeDamage(new Damage { power = 20 }, z.transform.position, Vector3.forward);
    Assert.False(z.dead);
    z.takeDamage(new Damage { power = 40 }, z.transform.position, Vector3.forward);
    z.takeDamage(new Damage { power = 40 }, z.transform.position, Vector3.forward);
    Assert.True(z.dead);
    Assert.Equal(1, score);

    // A zombie 3 ahead must bite within three seconds, lowering health and the HP bar width below
    // 300.
    Run.zombieAhead(3);
    Run.cmd("wait 3");
    Assert.True(player.health < 100);
    Assert.True(UIManager.instance.manHud.imgHP.rectTransform.sizeDelta.x < 300);
  }

  [Fact]
  public void roadsEndOneLengthOnAndVehicleItemsTakeTheFirstMatch()
  {
    Run.play();
    RoadManager.instance.createRoad();
    Road r = Engine.active<Road>().Last();
    Assert.Equal(560, r.startPos.z);
    Assert.Equal(1120, r.endPos.z);

    // Two vehicle items asked for at one spot leave one item, of the first type.
    drops.createVehicleItem(VehicleType.Muscle1, new Vector3(0, 0, 50));
    drops.createVehicleItem(VehicleType.War, new Vector3(0, 0, 50));
    Item[] items = Engine.active<Item>().ToArray();
    Assert.Single(items);
    Assert.Equal(VehicleType.Muscle1, items[0].vehicleType);
  }

  [Fact]
  public void grenadeWeaponSwitchAndPause()
  {
    Run.play();
    player.attackEnable = false;
    horde(25);
    Run.cmd("wait 0.3", "click PlayerManager.greande", "wait 2");
    Assert.Equal("x1", Run.text("grenades"));
    Assert.True(score > 0);

    pick(drops.weaponGroup1[0]);
    Run.cmd("click PlayerManager.changeToPri", "wait 1.3");
    Assert.True(UIManager.instance.manHud.imgSelectPri.gameObject.activeSelf);
    Run.cmd("click PlayerManager.changeToSec", "wait 1.3");
    Assert.True(UIManager.instance.manHud.imgSelectSec.gameObject.activeSelf);
    // With one bullet left and attacking on, the secondary empties and is dropped, leaving the
    // primary slot current.
    player.secWeapon.bulletCount = 1;
    player.attackEnable = true;
    Run.cmd("wait 0.5");
    Assert.Null((object)player.secWeapon);
    Assert.Equal(WeaponSlot.Primary, player.curWeapon.weaponSlot);

    // While paused, a second of waiting must not move the player; resuming restores time scale 1
    // and going home unpauses audio.
    Run.cmd("click UIManager.pause");
    Vector3 at = player.transform.position;
    Run.cmd("wait 1");
    Assert.True(AudioListener.pause);
    Assert.Equal(at, player.transform.position);
    Run.cmd("click UIManager.gamePlay");
    Assert.Equal(1, Time.timeScale);
    Run.cmd("click UIManager.pause", "click UIManager.goHome");
    Assert.Equal("Character", Engine.sceneName);
    Assert.False(AudioListener.pause);
  }

  [Fact]
  public void turretHelperAndMissileStrikeKillZombies()
  {
    Run.play();
    player.attackEnable = false;
    // Each item gets its own horde 30 ahead and three seconds; its name labels a failing assert.
    foreach (GameObject item in new[] { drops.etcItem[2], drops.etcItem[3], drops.etcItem[1] })
    {
      int before = score;
      horde(30);
      pick(item);
      Run.cmd("wait 3");
      Assert.True(score > before, item.name);
    }
    // Picking etcItem[3] again still leaves one Helper, and no Turret survives the player moving
    // 30 ahead.
    pick(drops.etcItem[3]);
    Assert.Single(Engine.active<Helper>());
    player.transform.position = player.transform.position + new Vector3(0, 0, 30);
    Run.cmd("wait 0.1");
    Assert.Empty(Engine.active<Turret>());
  }
}

/*
 * Plays with the eastern car owned and selected, checking its HUD, steering, zombie crashes, the
 * end of the car, and the once-per-life rule.
 */
using UnityEngine;
using Xunit;

public class VehicleTests
{
  static void playWithCar() => Run.play("curcharac\tsurvivor01", "curvehicle\teastern", "eastern\tyes");

  [Fact]
  public void crashesCostTheCarAndItsEndPutsTheCharacterBackOnFoot()
  {
    playWithCar();
    Player p = PlayerManager.instance.curCharacter;
    // Calling the car swaps ManHud for CarHud and moves past z 5.
    Run.cmd("click ManHud.createCar", "wait 0.5");
    HoverCarControl car = PlayerManager.instance.curVehicle;
    Assert.True(Run.one<CarHud>());
    Assert.Empty(Engine.active<ManHud>());
    Assert.True(car.transform.position.z > 5);

    // Steering left 0.3 seconds passes x -2; recentring lines the car up with the zombie.
    Run.cmd("click PlayerManager.leftDown", "wait 0.3", "click PlayerManager.leftUp");
    Assert.True(car.transform.position.x < -2);
    car.transform.position = new Vector3(0, 0, car.transform.position.z);

    Zombie z = Run.zombieAhead(6);
    Run.cmd("wait 0.5");
    Assert.True(z.dead);
    Assert.Equal(1, (int)UIManager.instance.commonHud.score);
    // The car bar must read 270, compared to one decimal place.
    Assert.Equal(270, UIManager.instance.carHud.imgHP.rectTransform.sizeDelta.x, 1);

    // At 5 health the next crash ends the car; the same character returns on foot with noDamage,
    // which clears two seconds later.
    car.health = 5;
    Run.zombieAhead(6);
    Run.cmd("wait 0.5");
    Assert.Same(p, PlayerManager.instance.curCharacter);
    Assert.True(p.gameObject.activeSelf);
    Assert.True(p.noDamage);
    Assert.True(Run.one<ManHud>());
    Run.cmd("wait 2");
    Assert.False(p.noDamage);
  }

  [Fact]
  public void theCarServesOncePerLife()
  {
    playWithCar();
    Assert.True(Run.shows("carButton"));
    Run.cmd("click ManHud.createCar", "wait 0.1");
    Assert.False(Run.shows("carButton"));
    PlayerManager.instance.destroyVehicle();
    // Once destroyed, the car button does nothing, but a vehicle pickup still brings an eastern
    // car.
    Run.cmd("wait 0.1", "click ManHud.createCar", "wait 0.1");
    Assert.Null((object)PlayerManager.instance.curVehicle);
    Assert.True(PlayerManager.instance.curCharacter.gameObject.activeSelf);

    Object.Instantiate(ItemDropManager.instance.vehicleGroup1[0], PlayerManager.instance.getPlayerPosition(), Quaternion.identity);
    Run.cmd("wait 0.1");
    Assert.Equal(VehicleType.Eastern, PlayerManager.instance.curVehicle.type);
    Assert.True(Run.one<CarHud>());
  }
}

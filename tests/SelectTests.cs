/*
 * Drives the character and vehicle select screens from the menu: browsing, buying for 100 coins,
 * selecting, and carrying the choice into play.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
  [Fact]
  public void buyAndSelectACharacter()
  {
    Run.start("mycoin\t150");
    // One step right shows the second of three characters at 100 coins, with no select button
    // until it is bought.
    Run.cmd("click CharacterSelect.charSel", "click CharSelUI.right");
    Assert.Equal("2 / 3", Run.text("index"));
    Assert.Equal("100", Run.text("price"));
    Assert.False(Run.shows("select"));

    Quaternion before = Run.one<CharList>().curSel.transform.GetChild(0).localRotation;
    // Dragging on the screen must turn the shown model's first child.
    Run.cmd("touch began 600 300", "touch moved 700 300");
    Assert.NotEqual(before, Run.one<CharList>().curSel.transform.GetChild(0).localRotation);

    // Buying takes 150 down to 50, shows the select and unlock text, plays the particles and sets
    // Animation_int to 1.
    Run.cmd("click CharSelUI.showBuyAsk true", "click CharSelUI.buyYes");
    Assert.Equal("50", Run.text("coin"));
    Assert.True(Run.shows("select"));
    Assert.True(Run.shows("unlock"));
    Assert.True(Run.one<ParticleSystem>().isPlaying);
    Assert.Equal(1, Run.one<CharList>().curSel.GetComponentInChildren<Animator>().GetInteger("Animation_int"));

    // Selecting puts the doctor in the menu scene and keeps it as the current character once play
    // starts.
    Run.cmd("click CharSelUI.curCharGo");
    Assert.Equal("doctor", (string)Run.one<Player>().codename);
    Run.cmd("click CharacterSelect.gameStart");
    Assert.Equal("doctor", (string)PlayerManager.instance.curCharacter.codename);
  }

  [Fact]
  public void buyAndSelectAVehicle()
  {
    Run.start("mycoin\t150");
    // The vehicle also costs 100, since 150 falls to 50.
    Run.cmd("click CharacterSelect.vehicleSel", "click VehicleSelUI.showBuyAsk true", "click VehicleSelUI.buyYes");
    Assert.Equal("50", Run.text("coin"));
    Assert.True(Run.shows("select"));

    Run.cmd("click VehicleSelUI.curVehicleGo");
    Assert.Equal("eastern", (string)Run.one<HoverCarControl>().codeName);
    Run.cmd("click CharacterSelect.gameStart");
    Assert.True(Run.shows("carButton"));
  }

  [Fact]
  public void browsingStopsAtTheEndsAndTooFewCoinsBuyNothing()
  {
    Run.start("mycoin\t150");
    // Left at the first entry and right past the last both stop, giving 1 / 3 and 3 / 3.
    Run.cmd("click CharacterSelect.charSel", "click CharSelUI.left");
    Assert.Equal("1 / 3", Run.text("index"));
    Run.cmd("click CharSelUI.right", "click CharSelUI.right", "click CharSelUI.right");
    Assert.Equal("3 / 3", Run.text("index"));
    // 150 coins buys neither the third character nor the second vehicle; the coins stay 150 and
    // the vehicle's buy button remains.
    Run.cmd("click CharSelUI.showBuyAsk true", "click CharSelUI.buyYes");
    Assert.Equal("150", Run.text("coin"));
    Assert.False(Run.shows("select"));

    Run.cmd("click CharSelUI.backToMain", "click CharacterSelect.vehicleSel", "click VehicleSelUI.right", "click VehicleSelUI.right");
    Assert.Equal("2 / 2", Run.text("index"));
    Run.cmd("click VehicleSelUI.showBuyAsk true", "click VehicleSelUI.buyYes");
    Assert.Equal("150", Run.text("coin"));
    Assert.True(Run.shows("buy"));
  }
}

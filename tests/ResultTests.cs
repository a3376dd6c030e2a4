/*
 * Kills the player and checks the result screen: best-score saving and reporting, the 500-coin
 * continue, and both ad rewards.
 */
using AppAdvisory.social;
using UnityEngine;
using Xunit;

public class ResultTests
{
  static Player player => PlayerManager.instance.curCharacter;

  /// <summary>
  /// Clears noDamage so the 1000 damage lands, then waits long enough for the result screen the
  /// callers check.
  /// </summary>
  static void die()
  {
    player.noDamage = false;
    player.takeDamage(1000);
    Run.cmd("wait 2.1");
  }

  [Fact]
  public void aBetterScoreIsSavedAndReported()
  {
    // The seeded best score of 2 is beaten by the 5 added here.
    Run.play("curcharac\tsurvivor01", "bestscore\t2");
    UIManager.instance.commonHud.addScore(5);
    player.getNewWeapon(WeaponType.Rifle);
    Run.cmd("click PlayerManager.changeToPri", "wait 1.3");
    // Death comes mid weapon change, and the later switch click must not revive the player.
    player.takeDamage(1000);
    Run.cmd("click PlayerManager.changeToSec", "wait 2.1");
    Assert.Equal(Player.State.Dead, player.curState);
    Assert.True(Run.shows("result"));
    Assert.Equal(5, (int)DataManager.instance.getBestScore());
    Assert.Equal(5, LeaderboardManager.scores["LEADERBOARD_ID_PLACEHOLDER"]);
    Run.cmd("click ResultWindow.goMain");
    Assert.Equal("5", Run.text("bestScore"));
  }

  [Fact]
  public void continueTakes500CoinsOnceARun()
  {
    // At 499 coins, one short of 500, the first continue click only shows the continue prompt and
    // takes nothing.
    Run.play("curcharac\tsurvivor01", "curvehicle\teastern", "eastern\tyes", "mycoin\t499");
    Run.cmd("click ManHud.createCar", "wait 0.1");
    PlayerManager.instance.destroyVehicle();
    Run.cmd("wait 0.1");
    die();
    Run.cmd("click ResultWindow.ContinueByCoin");
    Assert.True(Run.shows("continue"));
    Assert.Equal(499, (int)DataManager.instance.getCurCoin());

    DataManager.instance.addCoin(1);
    // At exactly 500 the continue spends it all, restores full health and offers the car again.
    Run.cmd("click ResultWindow.ContinueByCoin", "wait 2.5");
    Assert.Equal(0, (int)DataManager.instance.getCurCoin());
    Assert.False(Run.shows("result"));
    Assert.Equal(100f, (float)player.health);
    Assert.Equal(Player.State.Normal, player.curState);
    Assert.True(Run.shows("carButton"));

    // A second death in the same run offers no continue.
    die();
    Assert.False(Run.shows("continue"));
  }

  [Fact]
  public void theFreeCoinAdPaysOnceAndTheContinueAdResumes()
  {
    Run.play("curcharac\tsurvivor01");
    die();
    // The free-coin ad pays 100 once, and its button stays hidden on the next result screen too.
    Run.cmd("click ResultWindow.freeCoin");
    Assert.Equal(100, (int)DataManager.instance.getCurCoin());
    Assert.Equal("100", Run.text("freeCoinReward"));
    Assert.False(Run.shows("freeCoin"));
    Run.cmd("wait 0.5");
    Assert.Equal("100", Run.text("coin"));

    Run.cmd("click ResultWindow.ContinueByAd", "wait 2.5");
    Assert.Equal(Player.State.Normal, player.curState);
    die();
    Assert.True(Run.shows("result"));
    Assert.False(Run.shows("freeCoin"));
  }
}

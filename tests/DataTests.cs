/*
 * Writes coins, a best score and a character through a DataManager, reloads the prefs file and
 * expects them back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
  [Fact]
  public void coinsBestScoreAndCharacterSurviveAReload()
  {
    string file = Path.GetTempFileName();
    PlayerPrefs.Load(file);
    Engine.reset();
    DataManager dm = new GameObject("data").AddComponent<DataManager>();
    dm.addCoin(120);
    // A negative amount subtracts, so 120 then -20 reads back as 100.
    dm.addCoin(-20);
    dm.setBestScore(42);
    dm.setCurSelChar("doctor");

    PlayerPrefs.Load(file);
    Assert.Equal(100, (int)dm.getCurCoin());
    Assert.Equal(42, (int)dm.getBestScore());
    Assert.Equal("doctor", (string)dm.getCurSelChar());
  }
}

// Plain stand-ins for services that can't be had here: the damage blink effect (a rendering
// effect), the leaderboard sign-in service, the ad service and the billing service.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DamageEffect
{
  /// <summary>Rendering effect stand-in: remembers until when the object blinks.</summary>
  public class DamageEffectScript : MonoBehaviour
  {
    public float blinkUntil;
    public void Blink(float delay, float duration) => blinkUntil = Time.time + delay + duration;
  }
}

namespace AppAdvisory.social
{
  /// <summary>Leaderboard service stand-in: keeps the reported scores in memory and prints them.</summary>
  public static class LeaderboardManager
  {
    public static Dictionary<string, int> scores = new Dictionary<string, int>();

    public static void ReportScore(string leaderboardId, int score)
    {
      scores[leaderboardId] = score;
      Console.WriteLine($"leaderboard: reported {score} to {leaderboardId}");
    }

    public static void ShowLeaderboardUI()
    {
      Console.WriteLine("leaderboard: " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores)));
    }
  }
}

namespace UnityEngine.Advertisements
{
  public enum ShowResult { Failed, Skipped, Finished }

  public class ShowOptions
  {
    public Action<ShowResult> resultCallback;
  }

  /// <summary>Ad service stand-in: plays an ad at once, prints a line and reports it finished.</summary>
  public static class Advertisement
  {
    public static void Show(string placementId, ShowOptions options = null)
    {
      Console.WriteLine("ad: " + placementId + " shown");
      options?.resultCallback?.Invoke(ShowResult.Finished);
    }
  }
}

namespace Billing
{
  /// <summary>Billing service stand-in: every purchase is answered unpaid; only a test's own call to
  /// answerPaid turns that around.</summary>
  public static class Store
  {
    static bool paid;

    public static void answerPaid(bool p) => paid = p;

    public static void Buy(string productId, Action<bool> onResult)
    {
      Console.WriteLine("billing: " + productId + (paid ? " paid" : " unpaid"));
      onResult(paid);
    }
  }
}

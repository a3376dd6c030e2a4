using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows ads through the ad service: an interstitial with the result, a continue ad that resumes
/// the player, and a reward ad that gives coins once.
/// </summary>
public class tiUnityAds : MonoBehaviour
{
  public static tiUnityAds instance;

  [Header("reward")]
  public int rewardCoin = 100;

  bool watched;

  void Awake()
  {
    instance = this;
  }

  public bool getWatch()
  {
    return watched;
  }

  public void show()
  {
    Advertisement.Show("video");
  }

  public void showContinueAd()
  {
    Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = continueResult });
  }

  void continueResult(ShowResult r)
  {
    if (r == ShowResult.Finished)
    {
      PlayerManager.instance.Continue();
    }
  }

  public void showRewardAd()
  {
    Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = rewardResult });
  }

  void rewardResult(ShowResult r)
  {
    if (r != ShowResult.Finished)
    {
      return;
    }
    watched = true;
    DataManager.instance.addCoin(rewardCoin);
    UIManager.instance.commonHud.increaseCoin(rewardCoin);
    UIManager.instance.resultWindow.showFreeCoinResult(rewardCoin);
  }
}

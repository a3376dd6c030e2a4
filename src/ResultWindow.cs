/*
 * Handles the end-of-run window. It saves and reports a new best score, then decides which panels
 * to show: free coins, their result, and continue. Continuing by coins or by ad sets
 * UIManager.isContinue, which hides the continue offer on any later result in the same scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppAdvisory.social;
using CodeStage.AntiCheat.ObscuredTypes;

public class ResultWindow : MonoBehaviour {

    public GameObject continuePanel;
    public GameObject freeCoinPanel;
    public GameObject resultFreeCoinPanel;
    public Text textResultFreeCoin;

    public void checkContinuePanel()
    {
        // A new best score is stored and sent to the leaderboard before the panels are configured.
        if(UIManager.instance.commonHud.score > DataManager.instance.getBestScore())
        {
            DataManager.instance.setBestScore(UIManager.instance.commonHud.score);
            LeaderboardManager.ReportScore("LEADERBOARD_ID_PLACEHOLDER", UIManager.instance.commonHud.score);
        }

        // The free-coin offer appears only while the ads helper reports no watch.
        if(!tiUnityAds.instance.getWatch())
            freeCoinPanel.SetActive(true);
        else
            freeCoinPanel.SetActive(false);

        resultFreeCoinPanel.SetActive(false);

        // This allows one continue per run, because both continue paths set isContinue before
        // hiding the window.
        if (UIManager.instance.isContinue)
            continuePanel.SetActive(false);
        else
            continuePanel.SetActive(true);
    }

    public void goMain()
    {
        SceneManager.LoadScene("Character");
    }

    public void ContinueByCoin()
    {
        // Continuing costs 500 coins; with fewer than 500, the press does nothing.
        if (DataManager.instance.getCurCoin() >= 500)
        {
            UIManager.instance.isContinue = true;
            gameObject.SetActive(false);
            DataManager.instance.addCoin(-500);
            // Stops any running coin animation so the HUD shows the balance after the 500 are
            // deducted.
            UIManager.instance.commonHud.stopIncrease();
            UIManager.instance.commonHud.updateCoin();            
            PlayerManager.instance.Continue();
        }
    }

    public void ContinueByAd()
    {
        UIManager.instance.isContinue = true;
        gameObject.SetActive(false);
        UIManager.instance.commonHud.stopIncrease();
        // The window is hidden and the animation stopped before the continue ad is requested.
        tiUnityAds.instance.showContinueAd();
    }

    public void freeCoin()
    {
        freeCoinPanel.SetActive(false);
        tiUnityAds.instance.showRewardAd();
    }

    public void showFreeCoinResult(ObscuredInt r)
    {
        // Shows the reward amount r once the reward ad reports back.
        resultFreeCoinPanel.SetActive(true);
        textResultFreeCoin.text = r + "";
    }
}

/*
 * Shows the run's distance, score and coin total on the shared HUD. After a coin gain, it animates
 * the coin text counting up from the old balance to the stored balance.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CommonHud : MonoBehaviour
{

    public Text textDistance;
    public Text textScore;
    public Text textCoin;
    public ObscuredInt score;
    int startCoin, goalCoin;
    bool coinIncrease;

    void Awake()
    {
        updateCoin();
    }

    void Update()
    {
        textDistance.text = PlayerManager.instance.distance + "m";

        if (coinIncrease)
        {
            // The count rises 10 per frame and is clamped to the goal. For example, with start 95
            // and goal 120 it shows 105, then 115, then 120, and stops.
            startCoin += 10;
            if (startCoin >= goalCoin)
            {
                startCoin = goalCoin;
                coinIncrease = false;
            }
            textCoin.text = startCoin + "";
        }
    }

    public void addScore(int s)
    {
        score += s;
        textScore.text = score + "";
    }

    public void updateCoin()
    {
        textCoin.text = DataManager.instance.getCurCoin() + "";
    }

    public void increaseCoin(ObscuredInt inc)
    {
        coinIncrease = true;
        // The start value is the balance minus inc, so the caller must already have added inc to
        // DataManager's coins.
        startCoin = DataManager.instance.getCurCoin() - inc;
        goalCoin = DataManager.instance.getCurCoin();
    }

    public void stopIncrease()
    {
        // Cutting the animation short snaps the text to the real stored balance.
        coinIncrease = false;
        updateCoin();
    }
}

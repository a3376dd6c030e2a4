/*
 * Runs the shop scene's coin display and forwards purchase buttons to the billing singleton. Awake
 * publishes the static instance so other code can reach it. increaseCoin starts a count-up that
 * Update advances by incValue each frame, with a coin sound at most every 0.1 s, until the text
 * reaches the stored balance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopUI : MonoBehaviour {

    public static ShopUI instance;
    public Text textCoin;
    int startCoin, goalCoin, incValue;
    bool coinIncrease;
    float lastCoinSound;

    void Awake()
    {
        // Each new shop scene overwrites the static reference with its own component.
        instance = this;
    }

	void Start () {
        textCoin.text = DataManager.instance.getCurCoin() + "";
	}

    void Update()
    {
        if (coinIncrease)
        {
            // Throttles the sound by game time, so a count-up plays at most one sound per 0.1 s
            // however high the frame rate.
            if (lastCoinSound + 0.1f < Time.time)
            {
                SoundManager.instance.increaseCoin();
                lastCoinSound = Time.time;
            }
            
            // Steps by the caller's increment. For example, inc 1000 with incv 50 takes 20 frames;
            // incv must be positive for the count to finish.
            startCoin += incValue;
            if (startCoin >= goalCoin)
            {
                startCoin = goalCoin;
                coinIncrease = false;
            }
            textCoin.text = startCoin + "";
        }
    }

    public void backToMain()
    {
        SceneManager.LoadScene("Character");
    }

    public void updateCoin()
    {
        textCoin.text = DataManager.instance.getCurCoin() + "";
    }

    public void increaseCoin(ObscuredInt inc, int incv)
    {
        coinIncrease = true;
        incValue = incv;
        // Assumes inc has already been added to the stored coins, so the count starts at the old
        // balance.
        startCoin = DataManager.instance.getCurCoin() - inc;
        goalCoin = DataManager.instance.getCurCoin();
    }

    public void stopIncrease()
    {
        coinIncrease = false;
        updateCoin();
    }

    public void buy1()
    {
        // Each buy method forwards one UI button to the matching product purchase on the billing
        // singleton.
        tiBilling.instance.buy1();
    }
    public void buy2()
    {
        tiBilling.instance.buy2();
    }
    public void buy3()
    {
        tiBilling.instance.buy3();
    }
    public void buy4()
    {
        tiBilling.instance.buy4();
    }
    public void buy5()
    {
        tiBilling.instance.buy5();
    }
    public void buy6()
    {
        tiBilling.instance.buy6();
    }
}

/*
 * Acts as the game scene's UI hub. It holds the HUD, result and pause panels, switches between
 * on-foot and vehicle HUDs, and pauses by freezing time scale and audio. The static instance is
 * set in Awake, so other components can use it from Start onward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager : MonoBehaviour {

    public static UIManager instance;

    [Header("panel")]
    public CommonHud commonHud;
    public ManHud manHud;
    public CarHud carHud;
    public ResultWindow resultWindow;
    public GameObject pauseWindow;
    /// <summary>
    /// Set when the player continues. ResultWindow reads it to allow a single continue per scene
    /// load.
    /// </summary>
    public ObscuredBool isContinue = false;

    void Awake()
    {
        instance = this;
        // The scene starts with the on-foot HUD shown and the vehicle HUD hidden.
        hudOnOff(true, false);
    }

    public void hudOnOff(bool man, bool car)
    {
        manHud.gameObject.SetActive(man);
        carHud.gameObject.SetActive(car);
    }

    public void showResult()
    {
        resultWindow.gameObject.SetActive(true);
        resultWindow.checkContinuePanel();
        tiUnityAds.instance.show();
    }

    public void pause()
    {
        pauseWindow.SetActive(true);
        // A time scale of 0 halts scaled time and physics, and pausing the listener silences audio
        // until gamePlay undoes both.
        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    public void goHome()
    {
        // Time scale is global and survives scene loads, so it is restored before leaving a paused
        // game.
        Time.timeScale = 1;
        SceneManager.LoadScene("Character");
    }

    public void gamePlay()
    {
        pauseWindow.SetActive(false);
        Time.timeScale = 1;
        AudioListener.pause = false;
    }
}

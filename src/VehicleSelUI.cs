/*
 * Start shows the coin total and moves curIndex to the saved vehicle. listUpdate then rebuilds the
 * view: it destroys the shown clone and instantiates vehicles[curIndex] under vehiclePos. It shows
 * select when that codename's ObscuredPrefs entry reads "yes", and buy with the price otherwise.
 * left and right step curIndex. buyYes spends coins and refreshes the view. curVehicleGo stores
 * the choice and loads Character.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Vehicle picker: shows one vehicle at a time, select or buy for it, and handles coin purchases.
/// </summary>
public class VehicleSelUI : MonoBehaviour
{
  public HoverCarControl[] vehicles;
  public Transform vehiclePos;
  public int curIndex = 0;
  public HoverCarControl curSel;
  public Text textIndex;
  public Text textCoin;
  public Button buttonSelect;
  public Button buttonBuy;
  public Text textPrice;

  [Header("buy ask")]
  public GameObject panelBuyAsk;
  public Text textBuyPrice;
  public Text textUnlock;

  public ParticleSystem unlockParticle;

  private void Start()
  {
    textCoin.text = DataManager.instance.getCurCoin().ToString();
    string cn = DataManager.instance.getCurSelVehicle();
    for (int i = 0; i < vehicles.Length; i++)
    {
      // With no match, curIndex keeps its starting 0; with duplicates the last match wins.
      if (vehicles[i].codeName == cn)
      {
        curIndex = i;
      }
    }
    listUpdate();
  }

  void listUpdate()
  {
    if (curSel)
    {
      Destroy(curSel.gameObject);
    }
    curSel = Instantiate(vehicles[curIndex], vehiclePos);
    // This is set before the clone's Start runs, so Start skips the car HUD, which this scene
    // never builds. The clone also ignores driving, collisions and triggers.
    curSel.isIdle = true;

    textIndex.text = (curIndex + 1) + " / " + vehicles.Length;
    string open = ObscuredPrefs.GetString(curSel.codeName);
    buttonSelect.gameObject.SetActive(open.Equals("yes"));
    buttonBuy.gameObject.SetActive(!open.Equals("yes"));
    textPrice.text = curSel.price.ToString();

    textUnlock.gameObject.SetActive(false);
    unlockParticle.Stop();
  }

  public void backToMain()
  {
    SceneManager.LoadScene("Character");
  }

  public void left()
  {
    // Clamps at the ends, as the character list does.
    if (curIndex > 0)
    {
      curIndex--;
    }
    listUpdate();
  }

  public void right()
  {
    if (curIndex < vehicles.Length - 1)
    {
      curIndex++;
    }
    listUpdate();
  }

  public void showBuyAsk(bool show)
  {
    panelBuyAsk.SetActive(show);
    textBuyPrice.text = curSel.price.ToString();
  }

  public void buyYes()
  {
    int myCoin = DataManager.instance.getCurCoin();
    // Example: with 250 coins and a price of 300, 250 − 300 < 0, so nothing happens and no message
    // is shown.
    if (myCoin - curSel.price >= 0)
    {
      DataManager.instance.addCoin(-curSel.price);
      DataManager.instance.buyVehicle(curSel.codeName);
      showBuyAsk(false);
      // listUpdate hides the unlock text and stops the particle, so both are shown only after it.
      listUpdate();
      textCoin.text = DataManager.instance.getCurCoin().ToString();
      unlockParticle.Play();
      textUnlock.gameObject.SetActive(true);
      SoundManager.instance.carStart();
    }
  }

  public void curVehicleGo()
  {
    DataManager.instance.setCurSelVehicle(curSel.codeName);
    backToMain();
  }
}

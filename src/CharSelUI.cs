/*
 * Drives the character selection screen on top of a CharList. The arrow buttons step the list,
 * then updateSelectInfo reads the shown character's unlock flag from ObscuredPrefs under its
 * codename and shows either the select button or the buy button with its price. Buying goes
 * through showBuyAsk and buyYes, which spend coins and mark the character owned through
 * DataManager. Selecting stores the codename and returns to the "Character" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class CharSelUI : MonoBehaviour
{
  public CharList cl;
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
    textIndex.text = (cl.curIndex + 1) + " / " + cl.cl.Length;
    textCoin.text = DataManager.instance.getCurCoin().ToString();
    // findCurSelect moves the list to the saved character before updateSelectInfo reads curSel.
    cl.findCurSelect();

    updateSelectInfo();

    textUnlock.gameObject.SetActive(false);
    unlockParticle.Stop();
  }

  public void backToMain()
  {
    SceneManager.LoadScene("Character");
  }

  public void left()
  {
    cl.prev();
    updateSelectInfo();

    textUnlock.gameObject.SetActive(false);
    unlockParticle.Stop();
  }

  public void right()
  {
    cl.next();
    updateSelectInfo();

    textUnlock.gameObject.SetActive(false);
    unlockParticle.Stop();
  }

  void updateSelectInfo()
  {
    textIndex.text = (cl.curIndex + 1) + " / " + cl.cl.Length;
    Player p = cl.curSel.GetComponent<Player>();

    // The stored flag is compared only against "yes" and "no"; any other value leaves both buttons
    // as they were.
    string open = ObscuredPrefs.GetString(p.codename);
    if (open.Equals("yes"))
    {
      buttonSelect.gameObject.SetActive(true);
      buttonBuy.gameObject.SetActive(false);
    }
    else if (open.Equals("no"))
    {
      buttonSelect.gameObject.SetActive(false);
      buttonBuy.gameObject.SetActive(true);
      textPrice.text = p.price.ToString();
    }
  }

  public void showBuyAsk(bool show)
  {
    if (show)
    {
      panelBuyAsk.SetActive(true);
      Player p = cl.curSel.GetComponent<Player>();
      textBuyPrice.text = p.price.ToString();
    }
    else
    {
      panelBuyAsk.SetActive(false);
    }
  }

  public void buyYes()
  {
    int myCoin = DataManager.instance.getCurCoin();
    Player p = cl.curSel.GetComponent<Player>();
    // With too few coins nothing happens and the buy panel stays open. For example, 120 coins and
    // a price of 150 give -30, so the branch is skipped.
    if (myCoin - p.price >= 0)
    {
      DataManager.instance.addCoin(-p.price);
      DataManager.instance.buyChar(p.codename);
      showBuyAsk(false);
      // Runs after buyChar, so the freshly written "yes" flag swaps the buy button for the select
      // button.
      updateSelectInfo();
      textCoin.text = DataManager.instance.getCurCoin().ToString();
      unlockParticle.Play();
      textUnlock.gameObject.SetActive(true);
      cl.curSel.GetComponentInChildren<Animator>().SetInteger("Animation_int", 1);
      SoundManager.instance.soldierEquip();
    }
  }

  public void curCharGo()
  {
    Player p = cl.curSel.GetComponent<Player>();
    DataManager.instance.setCurSelChar(p.codename);
    backToMain();
  }
}

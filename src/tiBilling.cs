using UnityEngine;
using Billing;

/// <summary>
/// Sells the six coin packs through the billing service; a paid answer credits the pack's coins and
/// counts them up in the shop.
/// </summary>
public class tiBilling : MonoBehaviour
{
  public static tiBilling instance;

  [Header("coin packs")]
  public string[] productIds;
  public int[] coins;

  void Awake()
  {
    instance = this;
  }

  public void buy1() { buy(0); }
  public void buy2() { buy(1); }
  public void buy3() { buy(2); }
  public void buy4() { buy(3); }
  public void buy5() { buy(4); }
  public void buy6() { buy(5); }

  void buy(int i)
  {
    Store.Buy(productIds[i], paid =>
    {
      if (paid)
      {
        DataManager.instance.addCoin(coins[i]);
        // About twenty frames of counting whatever the pack.
        ShopUI.instance.increaseCoin(coins[i], coins[i] / 20 + 1);
      }
    });
  }
}

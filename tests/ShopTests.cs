/*
 * Buys coin packs while Store answers paid or unpaid, checking stored coins and the counting HUD.
 */
using Billing;
using Xunit;

public class ShopTests
{
  [Fact]
  public void aPaidPackCreditsAndCountsUpTheCoins()
  {
    Run.start("mycoin\t150");
    Run.cmd("click CharacterSelect.shop");
    // Resetting in finally keeps a paid answer out of later tests.
    Store.answerPaid(true);
    try
    {
      Run.cmd("click ShopUI.buy3");
    }
    finally
    {
      Store.answerPaid(false);
    }
    // 150 plus the pack is 850 at once, while the text takes a second to count up.
    Assert.Equal(850, (int)DataManager.instance.getCurCoin());
    Assert.NotEqual("850", Run.text("coin"));
    Run.cmd("wait 1");
    Assert.Equal("850", Run.text("coin"));
  }

  [Fact]
  public void anUnpaidAnswerCreditsNothing()
  {
    Run.start("mycoin\t150");
    Run.cmd("click CharacterSelect.shop", "click ShopUI.buy1", "wait 1");
    Assert.Equal(150, (int)DataManager.instance.getCurCoin());
    Assert.Equal("150", Run.text("coin"));
  }
}

/*
 * Checks that each paid screen sends an order to UnityPlayerActivity and grants its goods only
 * when the test has called PayNextOrder before the confirming key. Each test starts a fresh run
 * with Game.Start, reads gold and the order count first, drives the screens with Game.Do commands
 * and waits 1.5 seconds after an order before asserting. Expected amounts come from
 * MoneyGoldConfig through Pack rather than from fixed numbers.
 */
using UnityEngine;
using Xunit;

/// <summary>Orders go out through the Android activity's stand-in, which refuses unless a test pays.</summary>
public class BillingTests
{
	/// <summary>
	/// Keys used below are 1 for the level pack, 3 for the gold pack reached with one RightArrow
	/// and 9 for the gift pack.
	/// </summary>
	static MoneyGold Pack(int id) { return (MoneyGold)MoneyGoldConfig.Instance.money_gold_list[id]; }

	[Fact]
	public void RefusedOrdersGrantNothingAndLeaveEachScreenAsItWas()
	{
		Game.Start();
		// Game.Start does not reset UnityPlayerActivity.orders, so the count is read here and
		// compared at the end. Five refused orders across the restarts must add exactly 5.
		int gold = Game.Data.player_gold_num, orders = UnityPlayerActivity.orders;
		Game.Do("click StartGame", "click MoneyShop", "click MoreGold", "click Button1", "click Confirm");
		MoneyGoldShop shop = Game.Screen<MoneyGoldShop>();
		// Panel 2 is open right after Confirm, closes by itself after the refusal, and the shop
		// stays on top.
		Assert.True(shop.panels[2].enabled);
		Game.Do("wait 1.5");
		Assert.False(shop.panels[2].enabled);
		Assert.Equal("MoneyGoldShop", Game.Top);

		Game.Start();
		// After Close the menu keys are live: the first Return takes StartGame to the gift offer,
		// the second opens SureShop and the third places the order.
		Game.Do("click HelpAbout", "click Close", "Return", "Return", "Return", "wait 1.5");
		Assert.Equal("SureShop", Game.Top);
		Game.Do("Escape", "call ShowLevelShop", "click Confirm", "wait 1.5");
		Assert.Equal("LevelShop", Game.Top);
		Game.Do("Escape", "Return", "wait 1", "call ShowHintShop Shield", "Return", "wait 1.5");
		Assert.Equal("HintShop", Game.Top);
		Game.Do("Escape");
		// With no revives left, a death opens ReviveShop instead of Resurrection. The 100000
		// damage kills the tank in one call.
		UIManager.ResurrectionNum = 0;
		PlayerManager.ApplyNPCDamage(100000);
		Game.Do("Return", "wait 1.5");
		Assert.Equal("ReviveShop", Game.Top);
		Assert.Equal(PlayerManager.PlayerState.Dead, PlayerManager.playerState);

		// One order each from MoneyGoldShop, SureShop, LevelShop, HintShop and ReviveShop.
		Assert.Equal(orders + 5, UnityPlayerActivity.orders);
		Assert.Equal(gold, Game.Data.player_gold_num);
		// Null means the player owns no prop 14, so the refused gift granted nothing.
		Assert.Null(Game.Data.GetUserProp(14));
	}

	[Fact]
	public void PaidGoldPackAddsItsGoldSavedAndShown()
	{
		string folder = Game.Start();
		int gold = Game.Data.player_gold_num, orders = UnityPlayerActivity.orders;
		Game.Do("click StartGame", "click GoldShop", "click MoreGold", "RightArrow", "Return");
		MoneyGoldShop shop = Game.Screen<MoneyGoldShop>();
		// Enter on a pack shows its confirm panel; only a second Enter orders it.
		Assert.True(shop.panels[1].enabled);
		// The first Return only opened panel 1, so no order has gone out yet.
		Assert.Equal(orders, UnityPlayerActivity.orders);
		UnityPlayerActivity.PayNextOrder();
		Game.Do("Return", "wait 1.5");
		Assert.Equal(gold + Pack(3).gold, Game.Data.player_gold_num);
		Assert.Equal("+" + Pack(3).gold, shop.gold_label.text);
		Assert.False(shop.panels[2].enabled);
		// A restart on the same folder reads the save, proving the gold was written.
		Game.Start(folder);
		Assert.Equal(gold + Pack(3).gold, Game.Data.player_gold_num);
	}

	[Fact]
	public void PaidGiftPackGrantsItsContentsAndClosesSureShop()
	{
		Game.Start();
		int gold = Game.Data.player_gold_num;
		Game.Do("click HelpAbout", "click Close", "Return", "Return");
		UnityPlayerActivity.PayNextOrder();
		Game.Do("Return", "wait 1.5");
		MoneyGold gift = Pack(9);
		Assert.Equal(gold + gift.gold, Game.Data.player_gold_num);
		// A new player holds none of the gift's item, so the owned count equals the pack's
		// item_num.
		Assert.Equal(gift.item_num, Game.Data.GetUserProp(gift.item_id).num);
		Assert.Equal("GameLevel", Game.Top);
	}

	[Fact]
	public void PaidLevelPackAndHintPropAreGrantedAndTheirScreensClose()
	{
		Game.Start();
		int gold = Game.Data.player_gold_num;
		Game.Do("click StartGame", "call ShowLevelShop");
		UnityPlayerActivity.PayNextOrder();
		Game.Do("click Confirm", "wait 1.5");
		Assert.Equal(gold + Pack(1).gold, Game.Data.player_gold_num);
		Assert.Equal("GameLevel", Game.Top);

		// Return enters sub-level 1-1 from level select; the wait lets Loading give way to
		// GameScene before the hint shop is called.
		Game.Do("Return", "wait 1", "call ShowHintShop Shield");
		UnityPlayerActivity.PayNextOrder();
		Game.Do("Return", "wait 1.5");
		MoneyProp shield = MoneyPropConfig.Instance.getMoneyPropByPropName("Shield");
		Assert.Equal(shield.num, Game.Data.GetUserProp(shield.prop_id).num);
		Assert.Equal("GameScene", Game.Top);
		// HintShop stops time while open, so its closing must set timeScale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PaidReviveBringsTheTankBackToPlay()
	{
		Game.Start();
		UIManager.ResurrectionNum = 0;
		Game.Do("click StartGame", "Return", "wait 1");
		PlayerManager.ApplyNPCDamage(100000);
		Game.Do("wait 0.1");
		Assert.Equal("ReviveShop", Game.Top);
		UnityPlayerActivity.PayNextOrder();
		Game.Do("Return", "wait 1.5");
		Assert.Null(Game.Screen("ReviveShop"));
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Assert.Equal(PlayerManager.PlayerState.Live, PlayerManager.playerState);
		// Revival restores full health as given by the saved player attribute, not the health the
		// tank had before it died.
		Assert.Equal(Game.Data.player_attribute.health, PlayerManager.playerTransform.GetComponent<PlayerManager>().health);
	}
}

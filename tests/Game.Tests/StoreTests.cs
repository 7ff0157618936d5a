/*
 * Drives the store screens and purchase popups and checks what each tap grants or refuses. Each
 * test sets GoogleIAB to fail or to pay real-money purchases and can fill its list of owned
 * purchases. Gold packs are paid in diamonds, while diamond packs, remove-ads and the starter pack
 * go through GoogleIAB. Restore reads the owned list when the main menu appears or when the
 * restore button is tapped. AdLog over PlayAndGoHome compares banner and interstitial output
 * before and after remove-ads.
 */
using System;
using BrataRen.Bounzy;
using BrataRen.DataBinding.Core;
using Entitas;
using Prime31;
using TMPro;
using UnityEngine;
using Xunit;

// The store, the purchases over the billing stand-in (unpaid unless a test sets it to pay), restore and the starter pack.
public class StoreTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test and calls Dispose after it. GoogleIAB's static
	/// flag and owned list therefore start and end every test as unpaid and empty.
	/// </summary>
	public StoreTests()
	{
		GoogleIAB.testPays = false;
		GoogleIAB.ownedPurchases.Clear();
	}

	public void Dispose()
	{
		GoogleIAB.testPays = false;
		GoogleIAB.ownedPurchases.Clear();
	}

	static int Gold { get { return PlayerUtils.GetCurrency(Currency.Soft); } }
	static int Diamonds { get { return PlayerUtils.GetCurrency(Currency.Hard); } }

	static string Text(string path)
	{
		// GameObject.Find returns null for a missing or inactive object, so this throws instead of
		// returning empty text.
		return GameObject.Find(path).GetComponent<TextMeshProUGUI>().text;
	}

	static bool Active(string path)
	{
		GameObject go = GameObject.Find(path);
		// Find already skips inactive objects, and activeInHierarchy also needs every parent
		// active; a missing object counts as not active.
		return go != null && go.activeInHierarchy;
	}

	// What the ad stand-in writes while the action runs.
	static string AdLog(Action action)
	{
		// Keeps only the banner and interstitial lines, joined by newlines; an empty string means
		// no ad was shown.
		return string.Join("\n", Array.FindAll(World.Log(action).Split('\n'), line => line.Contains("Banner shown") || line.Contains("Interstitial shown")));
	}

	/// <summary>
	/// One match and back home through the pause menu; before remove-ads this path shows both kinds
	/// of ad.
	/// </summary>
	static void PlayAndGoHome()
	{
		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);
		Assert.True(Program.Tap("InGameMenu/PauseButton"));
		Engine.Step(2);
		Assert.True(Program.Tap("PauseMenu/homeButton"));
		Engine.Step(120);
	}

	[Fact]
	public void TheStoreFromAMatchPausesItListsPricesSwapsDiamondsForGoldAndReturns()
	{
		Main main = StartTests.StartMatchAt(4);
		GameStatus status = Pools.sharedInstance.game.gameStatus.value;
		// The store opened from a match stops time at scale 0 and sets the game status to PAUSED.
		Assert.True(Program.Tap("InGameMenu/DiamondButton"));
		Engine.Step(2);
		Assert.IsType<StoreMenu>(main.menuManager.activeMenu);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameStatus.PAUSED, Pools.sharedInstance.game.gameStatus.value);

		// Gold packs cost diamonds from the data file; diamond packs cost the billing listing's price.
		Assert.Equal("10", Text("StoreMenu/goldPack1/price"));
		Assert.Equal("100", Text("StoreMenu/goldPack3/price"));
		Assert.Equal("0.99 USD", Text("StoreMenu/diamondPack1/price"));
		Assert.Equal("4.99 USD", Text("StoreMenu/diamondPack3/price"));
		Assert.True(Active("StoreMenu/removeAdsItem"));

		int gold = Gold, diamonds = Diamonds;
		// A stage-4 player from a fresh world has 20 diamonds. goldPack1 costs 10 of them, gives
		// 1000 gold and leaves 10.
		Assert.Equal(20, diamonds);
		// A pack dearer than the player's diamonds cannot be tapped.
		Assert.False(Program.Tap("StoreMenu/goldPack2/button"));
		Assert.True(Program.Tap("StoreMenu/goldPack1/button"));
		Assert.Equal(gold + 1000, Gold);
		Assert.Equal(diamonds - 10, Diamonds);

		Assert.True(Program.Tap("StoreMenu/StoreCloseButton"));
		Engine.Step(2);
		Assert.IsType<InGameMenu>(main.menuManager.activeMenu);
		Assert.Equal(1f, Time.timeScale);
		// Closing returns to the match with time scale 1 and the status it had before the store
		// opened.
		Assert.Equal(status, Pools.sharedInstance.game.gameStatus.value);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ARealMoneyPurchaseFailsUnpaidWithTheErrorPopupAndGrantsNothing()
	{
		Main main = StartTests.StartAt(4);
		Assert.True(Program.Tap("MainMenu/StoreButton"));
		Engine.Step(2);
		int diamonds = Diamonds;

		// Unpaid, the purchase ends at once with the error popup and no in-progress overlay.
		// Nothing is credited, and nothing is recorded as owned.
		Assert.True(Program.Tap("StoreMenu/diamondPack1/button"));
		Assert.True(Active("StoreMenu/ConnectionErrorPopUp"));
		Assert.False(Active("StoreMenu/TransactionInProgress"));
		Assert.Equal(diamonds, Diamonds);
		Assert.False(PlayerUtils.DidIAP());
		Assert.Empty(GoogleIAB.ownedPurchases);

		// OK closes both the popup and the store, leaving MainMenu active.
		Assert.True(Program.Tap("StoreMenu/ConnectionErrorPopUp/ConnectionErrorOkButton"));
		Engine.Step(2);
		Assert.False(Active("StoreMenu/ConnectionErrorPopUp"));
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APaidDiamondPackIsCreditedAndRemoveAdsStopsTheBannerAndInterstitials()
	{
		Main main = StartTests.StartAt(4);
		// Before remove-ads, a match shows the banner and going home shows an interstitial.
		string ads = AdLog(PlayAndGoHome);
		Assert.Contains("Banner shown", ads);
		Assert.Contains("Interstitial shown", ads);

		// From here on, real-money purchases are paid.
		GoogleIAB.testPays = true;
		Assert.True(Program.Tap("MainMenu/StoreButton"));
		Engine.Step(2);
		int diamonds = Diamonds;
		Assert.True(Program.Tap("StoreMenu/diamondPack1/button"));
		// diamondPack1 credits 50 diamonds per purchase and marks the player as having bought.
		Assert.Equal(diamonds + 50, Diamonds);
		Assert.True(PlayerUtils.DidIAP());
		// A diamond pack is consumed, so it can be bought again.
		Assert.Empty(GoogleIAB.ownedPurchases);
		Assert.True(Program.Tap("StoreMenu/diamondPack1/button"));
		Assert.Equal(diamonds + 100, Diamonds);

		// Remove-ads stays owned as the one entry in the list, and its store item hides with no
		// error shown.
		Assert.True(Program.Tap("StoreMenu/removeAdsItem/button"));
		Assert.True(PlayerUtils.HasRemoveAds());
		Assert.False(Active("StoreMenu/removeAdsItem"));
		Assert.Equal("bounzy_removeads", Assert.Single(GoogleIAB.ownedPurchases).productId);
		Assert.False(Active("StoreMenu/ConnectionErrorPopUp"));
		Assert.True(Program.Tap("StoreMenu/StoreCloseButton"));
		Engine.Step(2);

		// An empty ad log over the same match-and-home path shows that both kinds of ad have
		// stopped.
		Assert.Equal("", AdLog(PlayAndGoHome));
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void OwnedPurchasesAreRestoredOnceWhenTheMainMenuAppearsAndByTheRestoreButton()
	{
		StartTests.StartAt(4);
		int gold = Gold, diamonds = Diamonds;
		Assert.False(PlayerUtils.HasRemoveAds());
		// Bought on another device: the starter pack and remove-ads are owned in the player's account.
		foreach (string id in new[] { "bounzy_starterpack", "bounzy_removeads" }) {
			GoogleIAB.ownedPurchases.Add(new GooglePurchase { productId = id, purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
		}
		// After the reset, the owned purchases are granted when the main menu appears. The starter
		// pack gives 2000 gold, 100 diamonds and HatViking, and remove-ads is set.
		Engine.Reset();
		Main main = StartTests.Boot();

		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.True(PlayerUtils.HasStarterPack());
		Assert.True(PlayerUtils.HasRemoveAds());
		Assert.True(HatFactory.Instance.IsHatUnlocked("HatViking"));
		Assert.Equal(gold + 2000, Gold);
		Assert.Equal(diamonds + 100, Diamonds);

		// The restore button reports success but grants nothing a second time, and both purchases
		// stay owned.
		Assert.True(Program.Tap("MainMenu/RestorePurchaseButton"));
		Engine.Step(2);
		Assert.IsType<RestorePurchasesPopup>(main.menuManager.activeMenu);
		Assert.Equal("success", ContextManager.Inst["ui"].values["restorePurchases.status"]);
		Assert.True(Program.Tap("RestorePurchasesPopup/CloseButton"));
		Engine.Step(2);
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.Equal(gold + 2000, Gold);
		Assert.Equal(diamonds + 100, Diamonds);
		Assert.Equal(2, GoogleIAB.ownedPurchases.Count);

		// A further boot does not grant them again either.
		Engine.Reset();
		StartTests.Boot();
		Assert.Equal(gold + 2000, Gold);
		Assert.Equal(diamonds + 100, Diamonds);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheStarterPackOfferFailsUnpaidThenGrantsTheHatAndCurrenciesWhenPaid()
	{
		Main main = StartTests.StartAt(4);
		// The offer button shows for a player without the starter pack, and the popup reads its
		// price, diamonds and gold from the ui context.
		Assert.True(Active("MainMenu/limitedTimeOfferButtonContainer"));
		Assert.True(Program.Tap("MainMenu/LimitedTimeOfferButton"));
		Engine.Step(2);
		Assert.IsType<LimitedTimeOfferPopup>(main.menuManager.activeMenu);
		var ui = ContextManager.Inst["ui"].values;
		Assert.Equal("9.99 USD", ui["limitedTimeOffer.price"]);
		Assert.Equal(100, ui["limitedTimeOffer.diamonds"]);
		Assert.Equal(2000, ui["limitedTimeOffer.gold"]);

		int gold = Gold, diamonds = Diamonds;
		// Unpaid, the purchase shows the popup's own error popup and grants nothing.
		Assert.True(Program.Tap("LimitedTimeOfferPopup/_purchaseButton"));
		Assert.True(Active("LimitedTimeOfferPopup/ConnectionErrorPopUp"));
		Assert.False(PlayerUtils.HasStarterPack());
		Assert.Equal(diamonds, Diamonds);
		Assert.True(Program.Tap("LimitedTimeOfferPopup/ConnectionErrorPopUp/ConnectionErrorOkButton"));

		GoogleIAB.testPays = true;
		// Paid, the pack closes the popup back to the main menu. It grants HatViking, 2000 gold
		// and 100 diamonds, sets can_show_shiny_button and hides the offer button.
		Assert.True(Program.Tap("LimitedTimeOfferPopup/_purchaseButton"));
		Engine.Step(2);
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.True(PlayerUtils.HasStarterPack());
		Assert.True(HatFactory.Instance.IsHatUnlocked("HatViking"));
		Assert.Equal(gold + 2000, Gold);
		Assert.Equal(diamonds + 100, Diamonds);
		Assert.True(GameServices.GetDB().GetBool("can_show_shiny_button", false));
		Assert.False(Active("MainMenu/limitedTimeOfferButtonContainer"));
		Assert.Empty(Engine.Exceptions);
	}
}

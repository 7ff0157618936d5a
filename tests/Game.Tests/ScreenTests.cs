/*
 * Plays the game's screen flows by tapping named buttons with Program.Tap and stepping the engine.
 * Each test then checks the active menu, the player's currencies, chests and units, and what was
 * saved. Matches start from StartTests helpers, EndStage ends one with or without a dropped chest,
 * and Restart boots again over the saved data to check what persists. Program.Tap returns false
 * when a button cannot take the tap; several tests use this to show a screen has gone or a button
 * is hidden or busy. Every flow ends by checking that Engine.Exceptions stayed empty.
 */
using BrataRen.Bounzy;
using BrataRen.DataBinding.Core;
using Entitas;
using I2.Loc;
using MenuSystem;
using TMPro;
using UnityEngine;
using Xunit;

// The end-of-stage screens and the village screens, through the scene that the host builds.
public class ScreenTests
{
	// A stage ended as EndStageSystem ends it: a dropped chest becomes the player's, then Main's end path.
	static void EndStage(bool chestDropped, bool won)
	{
		// The dropped chest holds 250 gold and 5 diamonds. A won stage pays both, so the tests
		// expect gold + 250 and diamonds + 5; a lost stage keeps the chest instead.
		if (chestDropped) {
			StageUtils.DropChest(250, 5, StageUtils.GetStage());
		}
		// RewardChest runs after the status change and on both outcomes. The win or loss branch
		// below then chooses which end screen appears.
		Pools.sharedInstance.game.ReplaceGameStatus(GameStatus.STAGE_ENDED);
		StageUtils.RewardChest();
		if (won) {
			// StageLevelUp runs before CompleteStage, so a win at stage 4 reads as stage 5
			// afterwards.
			PlayerUtils.StageLevelUp();
			Main.GetInstance().CompleteStage();
		} else {
			Main.GetInstance().GameOver();
		}
		// The 120 steps let the end screen appear before the caller checks it.
		Engine.Step(120);
	}

	// The app started again: a new world over the same saved data.
	static void Restart()
	{
		// Engine.Reset keeps the saved data, as the asserts after each Restart show.
		Engine.Reset();
		StartTests.Boot();
	}

	/// <summary>
	/// Checks both the type of the manager's active menu and that its GameObject is active in the
	/// scene.
	/// </summary>
	static void AssertOn<T>(Main main) where T : Menu
	{
		Assert.IsType<T>(main.menuManager.activeMenu);
		Assert.True(main.menuManager.activeMenu.gameObject.activeSelf);
	}

	/// <summary>
	/// Reads a value bound in the "ui" data-binding context by its key, such as "chest.timeLeft".
	/// The caller casts it to the type it expects.
	/// </summary>
	static object Ui(string path) { return ContextManager.Inst["ui"].values[path]; }

	static int Gold { get { return PlayerUtils.GetCurrency(Currency.Soft); } }

	[Fact]
	public void AWonStageWithAChestOpensItAndHomeReturnsToTheVillage()
	{
		Main main = StartTests.StartMatchAt(4);
		int gold = Gold, diamonds = PlayerUtils.GetCurrency(Currency.Hard), units = UnitUtils.GetUnitCount();
		// Stage 4, a dropped chest and a win.
		EndStage(true, true);

		AssertOn<StageCompletedMenu>(main);
		// The match's "Game" object is gone once the end screen shows.
		Assert.Null(GameObject.Find("Game"));
		Assert.Equal(gold + 250, Gold);
		Assert.Equal(diamonds + 5, PlayerUtils.GetCurrency(Currency.Hard));
		// A chest count of 0 and one unit more show the chest was opened on the spot and gave a
		// unit.
		Assert.Equal(0, PlayerUtils.GetChestCount());
		Assert.Equal(units + 1, UnitUtils.GetUnitCount());

		// Home shows once the coins have flown.
		Assert.False(Program.Tap("StageCompletedMenu/HomeButtonStageCompleted"));
		Engine.Step(180);
		Assert.True(Program.Tap("StageCompletedMenu/HomeButtonStageCompleted"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		// Gold is still gold + 250 on the main menu, so leaving the screen pays nothing more.
		Assert.Equal(gold + 250, Gold);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheChestScreenClosesWhenNoUnitIsShown()
	{
		Main main = StartTests.StartMatchAt(4);
		// Every unit slot is filled, so the opened chest can add no new unit; this is the case the
		// test covers.
		while (UnitUtils.IsUnitSlotAvailable()) {
			UnitUtils.AddNewUnit(UnitType.Frontline);
		}
		EndStage(true, true);
		Engine.Step(180);
		Assert.True(Program.Tap("StageCompletedMenu/HomeButtonStageCompleted"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);

		// The double button is there from the start: a tap before the reveal.
		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);
		EndStage(true, true);
		// Tapped straight after EndStage, with no 180-step wait, the double button still takes the
		// tap and leads back home.
		Assert.True(Program.Tap("StageCompletedMenu/WatchRewardedButton"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDoubleRewardPaysHalfTheChestOnce()
	{
		Main main = StartTests.StartMatchAt(4);
		EndStage(true, true);
		Engine.Step(180);
		int gold = Gold;
		// Half of the 250-gold chest is 125. The reward goes straight back to the main menu, where
		// a second tap on the button fails because its screen is gone.
		Assert.True(Program.Tap("StageCompletedMenu/WatchRewardedButton"));
		Engine.Step(10);
		Assert.Equal(gold + 125, Gold);
		AssertOn<MainMenu>(main);
		Assert.False(Program.Tap("StageCompletedMenu/WatchRewardedButton"));

		// With skip-RV the half is paid with no video, once too.
		PlayerUtils.AddSkipRV();
		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);
		EndStage(true, true);
		Engine.Step(180);
		gold = Gold;
		Assert.True(Program.Tap("StageCompletedMenu/WatchRewardedButton"));
		Engine.Step(10);
		// Again exactly 125 from a new 250-gold chest, so each chest is doubled once.
		Assert.Equal(gold + 125, Gold);
		AssertOn<MainMenu>(main);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShareShowsTheShareScreenAndComesBackToTheOpenedChest()
	{
		Main main = StartTests.StartMatchAt(4);
		EndStage(true, true);
		Engine.Step(180);
		int gold = Gold;

		Assert.True(Program.Tap("StageCompletedMenu/ShareButton"));
		Engine.Step(10);
		AssertOn<ShareMenu>(main);
		Assert.Equal(MenuType.Share, main.menuManager.activeMenu.type);
		// The text carries stage 4, the stage just won, although the current stage has already
		// moved to 5.
		Assert.Contains("stage 4!", GameObject.Find("ShareMenu/shareContent/shareText").GetComponent<TMP_Text>().text);
		Assert.True(Program.Tap("ShareMenu/CloseButton"));
		Engine.Step(10);
		// Back from sharing, the chest is not opened a second time.
		AssertOn<StageCompletedMenu>(main);
		Assert.Equal(gold, Gold);
		// Home is tappable at once here, because the 180 steps before sharing already let it show.
		Assert.True(Program.Tap("StageCompletedMenu/HomeButtonStageCompleted"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WithoutAChestAWinShowsStagePassedAndALossStageFailed()
	{
		Main main = StartTests.StartMatchAt(4);
		EndStage(false, true);
		// Without a chest, a win goes to StagePassedMenu and the stage moves from 4 to 5. The loss
		// that follows leaves it at 5.
		AssertOn<StagePassedMenu>(main);
		Assert.Null(GameObject.Find("Game"));
		Assert.Equal(5, PlayerUtils.GetCurrentStage());
		Assert.True(Program.Tap("StagePassedMenu/HomeButton"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);

		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);
		EndStage(false, false);
		AssertOn<StageFailedMenu>(main);
		Assert.Equal(5, PlayerUtils.GetCurrentStage());
		Assert.True(Program.Tap("StageFailedMenu/HomeButtonStageFailed"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ALossWithAChestKeepsItAndTheTreasuryOpensItWhenItsTimerEnds()
	{
		Main main = StartTests.StartMatchAt(4);
		// A lost stage keeps the dropped chest: the count is 1, and the failed screen is the
		// chest-gained one.
		EndStage(true, false);
		AssertOn<StageFailedChestGainedMenu>(main);
		Assert.Equal(1, PlayerUtils.GetChestCount());
		Assert.True(Program.Tap("StageFailedChestGainedMenu/HomeButtonStageFailed"));
		Engine.Step(10);

		Assert.True(Program.Tap("MainMenu/TreasuryButton"));
		Engine.Step(10);
		AssertOn<ChestPopUp>(main);
		Assert.Equal(1, Ui("player.chests"));
		Assert.Equal(false, Ui("chest.none"));
		// The timer has just started, so the time left reads 03:00:00, or up to ten seconds under
		// depending on how long the steps took.
		Assert.Matches("^(03:00:00|02:59:5[0-9])$", (string)Ui("chest.timeLeft"));
		// Open while the timer runs keeps the popup up and opens nothing.
		Assert.True(Program.Tap("ChestPopUp/OpenButton"));
		Engine.Step(10);
		AssertOn<ChestPopUp>(main);
		Assert.True(Program.Tap("ChestPopUp/CloseButton"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);

		// Three hours later the chest opens from the treasury, on the chest screen.
		long started = long.Parse(GameServices.GetDB().GetString(Constants.CHEST_UNLOCK_START_KEY, "0"));
		// The start time is stored as the string of a long; moving it back by CHEST_DURATION makes
		// the timer read as run out without waiting.
		GameServices.GetDB().SetString(Constants.CHEST_UNLOCK_START_KEY, (started - Constants.CHEST_DURATION).ToString());
		int gold = Gold;
		Assert.True(Program.Tap("MainMenu/TreasuryButton"));
		Engine.Step(10);
		Assert.True(Program.Tap("ChestPopUp/OpenButton"));
		Engine.Step(10);
		// A chest opened from the treasury shows the same StageCompletedMenu as a chest won in a
		// stage, and the chest count drops to 0.
		AssertOn<StageCompletedMenu>(main);
		Assert.Equal(0, PlayerUtils.GetChestCount());
		Assert.True(Gold > gold);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FailingTheTutorialStageOffersTryAgainWhichReplaysIt()
	{
		// A fresh world and a boot put a new player straight into the first stage's match.
		World.Fresh();
		Main main = StartTests.Boot();
		GameObject game = GameObject.Find("Game");
		Assert.NotNull(game);
		Main.GetInstance().FailTutorialLevel();
		Engine.Step(120);
		AssertOn<TryAgainPopUp>(main);
		// game == null uses Unity's overloaded equality, which is true for a destroyed object, so
		// the failed match's Game was destroyed.
		Assert.True(game == null);

		Assert.True(Program.Tap("TryAgainPopUp/OkButtonStage"));
		Engine.Step(120);
		AssertOn<InGameMenu>(main);
		// OK builds a new match at stage 1 again.
		Assert.NotNull(GameObject.Find("Game"));
		Assert.Equal(1, StageUtils.GetStage());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AWallUpgradeTakesItsPriceAndShortOfGoldOpensTheStore()
	{
		Main main = StartTests.StartAt(3);
		// EarnCurrency with 1000 - Gold sets gold to exactly 1000 whatever the start. The 400 left
		// after one upgrade means the wall costs 600 at this level.
		PlayerUtils.EarnCurrency(1000 - Gold, Currency.Soft);
		int level = PlayerUtils.GetWallLevel();
		Assert.True(Program.Tap("MainMenu/WallButton"));
		Engine.Step(10);
		AssertOn<WallMenu>(main);

		Assert.True(Program.Tap("WallMenu/WallBuyButton"));
		Assert.Equal(level + 1, PlayerUtils.GetWallLevel());
		Assert.Equal(400, Gold);
		Assert.True(Program.Tap("WallMenu/WallCloseButton"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);

		Assert.True(Program.Tap("MainMenu/WallButton"));
		Engine.Step(10);
		// The second buy, with 400 gold, changes neither the level nor the gold and opens the
		// store instead.
		Assert.True(Program.Tap("WallMenu/WallBuyButton"));
		Engine.Step(10);
		Assert.Equal(level + 1, PlayerUtils.GetWallLevel());
		Assert.Equal(400, Gold);
		AssertOn<StoreMenu>(main);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AUnitBoughtInTheBarracksJoinsTheArmy()
	{
		Main main = StartTests.StartAt(3);
		Assert.True(Program.Tap("MainMenu/BarracksButton"));
		Engine.Step(10);
		AssertOn<BarracksMenu>(main);
		int units = UnitUtils.GetUnits(UnitType.Backside).Count;

		// Short of gold, nothing is bought.
		PlayerUtils.EarnExperience(5000);
		// EarnCurrency with -Gold leaves exactly 0 gold, so the tap lands but buys nothing.
		PlayerUtils.EarnCurrency(-Gold, Currency.Soft);
		Assert.True(Program.Tap("BarracksMenu/Backside/BuyButton"));
		Assert.Equal(units, UnitUtils.GetUnits(UnitType.Backside).Count);

		PlayerUtils.EarnCurrency(5000, Currency.Soft);
		Assert.True(Program.Tap("BarracksMenu/Backside/BuyButton"));
		Assert.Equal(units + 1, UnitUtils.GetUnits(UnitType.Backside).Count);
		Assert.True(Gold < 5000);
		Assert.True(Program.Tap("BarracksMenu/CloseButton"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);

		// The unit is still there after Restart, so the purchase was saved.
		Restart();
		Assert.Equal(units + 1, UnitUtils.GetUnits(UnitType.Backside).Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheMagicWellUnlocksAtItsLevelThenUpgradesForItsPrice()
	{
		Main main = StartTests.StartAt(3);
		Assert.True(Program.Tap("MainMenu/magicWellLock/MagicWellLockButton"));
		Engine.Step(10);
		AssertOn<MagicWellLockPopUp>(main);

		// The commander reaches the well's level, which is reported; back on the main menu the well unlocks.
		Assert.Contains("\"name\":\"level_up\"", World.Log(() => PlayerUtils.EarnExperience(100000)));
		Assert.True(Program.Tap("MagicWellLockPopUp/CancelButtonStage"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		// The well reports level 1 once the popup has closed back to the main menu.
		Assert.Equal(1, PlayerUtils.GetMagicWellLevel());

		Assert.True(Program.Tap("MainMenu/MagicWellButton"));
		Engine.Step(10);
		AssertOn<MagicWellMenu>(main);
		int price = (int)Ui("magicwell.price");
		// Gold is set to exactly the price shown in the ui context. The upgrade takes all of it,
		// leaving 0, and the next tap with no gold changes nothing.
		PlayerUtils.EarnCurrency(price - Gold, Currency.Soft);
		Assert.True(Program.Tap("MagicWellMenu/UpgradeButton"));
		Assert.Equal(2, PlayerUtils.GetMagicWellLevel());
		Assert.Equal(0, Gold);
		Assert.True(Program.Tap("MagicWellMenu/UpgradeButton"));
		Assert.Equal(2, PlayerUtils.GetMagicWellLevel());
		Assert.True(Program.Tap("MagicWellMenu/CloseButton"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheMagicWellCostsTheSameAfterARestart()
	{
		StartTests.StartAt(3);
		PlayerUtils.EarnExperience(100000);
		PlayerUtils.UnlockMagicWell();
		// The price is read before Restart and compared after it, with the well still at level 1.
		int price = PlayerUtils.GetGame().player.commander.magicWell.price;
		Restart();
		Assert.Equal(1, PlayerUtils.GetMagicWellLevel());
		Assert.Equal(price, PlayerUtils.GetGame().player.commander.magicWell.price);
	}

	[Fact]
	public void AHatChosenIsKept()
	{
		Main main = StartTests.StartAt(3);
		Assert.True(Program.Tap("MainMenu/HatSelectButton"));
		Engine.Step(10);
		AssertOn<HatSelectPopup>(main);
		// A hat not yet bought is refused.
		Assert.True(Program.Tap("HatSelectPopup/HatViking"));
		Engine.Step(10);
		AssertOn<HatSelectPopup>(main);

		// Once HatViking is unlocked through HatFactory, the same tap selects it and closes the
		// popup.
		HatFactory.Instance.UnlockHat("HatViking");
		Assert.True(Program.Tap("HatSelectPopup/HatViking"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);

		Restart();
		// The choice is read from saved storage after Restart; the empty default applies only if
		// nothing was saved.
		Assert.Equal("HatViking", GameServices.GetDB().GetString(Constants.HatConstants.SELECTED_HAT_ID, ""));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ALanguageChosenIsKeptAfterARestart()
	{
		Main main = StartTests.StartAt(3);
		Assert.True(Program.Tap("MainMenu/SettingsButton"));
		Engine.Step(60);
		Assert.True(Program.Tap("MainMenu/LanguageButton"));
		Engine.Step(10);
		AssertOn<LanguagePopUp>(main);
		// One page forward and then OK select German, and the localized key then returns its
		// German text.
		Assert.True(Program.Tap("LanguagePopUp/scrollSnap/nextPageButton"));
		Assert.True(Program.Tap("LanguagePopUp/OkButtonStage"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Equal("Diamant", ScriptLocalization.Get("key_ChestHuntDiamond"));

		Restart();
		// The language is read back after a new boot, so the choice was saved.
		Assert.Equal("German", LocalizationManager.CurrentLanguage);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NameChangeRefusesANameShorterThanFourCharacters()
	{
		Main main = StartTests.StartAt(3);
		main.menuManager.PresentMenu(MenuType.NameChangePopup);
		Engine.Step(10);
		AssertOn<NameChangePopup>(main);
		TMP_InputField input = main.menuManager.activeMenu.GetComponentInChildren<TMP_InputField>();
		TextMeshProUGUI warning = GameObject.Find("NameChangePopup/_warningText").GetComponent<TextMeshProUGUI>();

		input.text = "Bob";
		// A three-letter name shows the invalid-name warning and no loading indicator. Five
		// letters clear the warning and start loading, and during loading OK takes no more taps.
		Assert.True(Program.Tap("NameChangePopup/OkButton"));
		Assert.Equal(ScriptLocalization.Get("key_ChestHuntNamePopupInvalid"), warning.text);
		Assert.Null(GameObject.Find("NameChangePopup/_loading"));

		input.text = "Bobby";
		Assert.True(Program.Tap("NameChangePopup/OkButton"));
		Assert.Equal("", warning.text);
		Assert.NotNull(GameObject.Find("NameChangePopup/_loading"));
		Assert.False(Program.Tap("NameChangePopup/OkButton"));

		// Close still takes the tap while loading and returns to the main menu.
		Assert.True(Program.Tap("NameChangePopup/CloseNameChangeButton"));
		Engine.Step(10);
		AssertOn<MainMenu>(main);
		Assert.Empty(Engine.Exceptions);
	}
}

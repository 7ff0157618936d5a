/*
 * Boots the main scene and checks where a player lands, and how the match's pause, back button,
 * app pause, settings, consent and review prompt behave. Boot builds the scene and lets it run 120
 * steps. StartAt makes a returning player at a given stage by saving the player and booting again
 * over a reset engine, and StartMatchAt adds a tap on Play. ScreenTests and StoreTests build on
 * these three helpers.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Core.EventSystem;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.DataPolicy;
using Entitas;
using UnityEngine;
using Xunit;

// The start and the match screens, through the scene that the host builds.
public class StartTests
{
	internal static Main Boot()
	{
		// Callers check the active menu right after Boot returns, once the 120 steps have run.
		Main main = MainScene.Build();
		Engine.Step(120);
		return main;
	}

	// A player who has come as far as the given stage opens the game again.
	internal static Main StartAt(int stage)
	{
		// The first boot over a fresh world only creates the player. Its stageLevel is then set
		// and saved, and Engine.Reset followed by a second boot reads it back as a player coming
		// back at that stage.
		World.Fresh();
		Boot();
		PlayerUtils.GetGame().player.stageLevel = stage;
		PlayerUtils.Save();
		Engine.Reset();
		return Boot();
	}

	internal static Main StartMatchAt(int stage)
	{
		Main main = StartAt(stage);
		// Play plus 120 steps ends inside the match. Ten steps are not enough, as the test below
		// shows.
		Assert.True(Program.Tap("MainMenu/PlayButton"));
		Engine.Step(120);
		return main;
	}

	[Fact]
	public void ANewPlayerLandsInAStageOneMatch()
	{
		World.Fresh();
		Main main = Boot();

		Assert.IsType<InGameMenu>(main.menuManager.activeMenu);
		Assert.NotNull(GameObject.Find("Game"));
		Assert.Equal(1, PlayerUtils.GetCurrentStage());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AtALaterStagePlayGoesThroughTheCloudsIntoAMatch()
	{
		Main main = StartAt(3);
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.Null(GameObject.Find("Game"));

		Assert.True(Program.Tap("MainMenu/PlayButton"));
		// After 10 steps there is still no Game; the match is built later in the transition.
		Engine.Step(10);
		Assert.Null(GameObject.Find("Game"));
		Engine.Step(120);

		Assert.IsType<InGameMenu>(main.menuManager.activeMenu);
		Assert.NotNull(GameObject.Find("Game"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ThePauseMenuResumesRestartsAndGoesHome()
	{
		Main main = StartMatchAt(3);
		Assert.True(Program.Tap("InGameMenu/PauseButton"));
		Engine.Step(2);
		Assert.IsType<PauseMenu>(main.menuManager.activeMenu);
		Assert.Equal(GameStatus.PAUSED, Pools.sharedInstance.game.gameStatus.value);
		// The pause menu covers the match: a tap on the match's buttons lands on it.
		Assert.False(Program.Tap("InGameMenu/PauseButton"));

		Assert.True(Program.Tap("PauseMenu/resumeButton"));
		Engine.Step(2);
		Assert.IsType<InGameMenu>(main.menuManager.activeMenu);
		Assert.NotEqual(GameStatus.PAUSED, Pools.sharedInstance.game.gameStatus.value);
		// Resume restores time scale 1 as well as the game status.
		Assert.Equal(1f, Time.timeScale);

		GameObject game = GameObject.Find("Game");
		// This tap is not asserted; the pause menu it leads to is used by the restart tap below.
		Program.Tap("InGameMenu/PauseButton");
		Engine.Step(2);
		Assert.True(Program.Tap("PauseMenu/restartButton"));
		Engine.Step(10);
		Assert.IsType<InGameMenu>(main.menuManager.activeMenu);
		// game == null is true for a destroyed Unity object, so restart destroyed the old match
		// and built a new one.
		Assert.True(game == null);
		Assert.NotNull(GameObject.Find("Game"));

		Program.Tap("InGameMenu/PauseButton");
		Engine.Step(2);
		Assert.True(Program.Tap("PauseMenu/homeButton"));
		Engine.Step(120);
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.Null(GameObject.Find("Game"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheBackButtonAndAnAppPauseOpenThePauseMenu()
	{
		// Stage 4 starts with no tutorial, which would keep the back button for itself.
		Main main = StartMatchAt(4);
		// Escape opens the pause menu, and a second Escape closes it back to the match.
		Engine.PressKey(KeyCode.Escape);
		Engine.Step(2);
		Assert.IsType<PauseMenu>(main.menuManager.activeMenu);
		Engine.PressKey(KeyCode.Escape);
		Engine.Step(2);
		Assert.IsType<InGameMenu>(main.menuManager.activeMenu);

		// An application pause alone also brings up the pause menu.
		Engine.SendApplicationPause(true);
		Engine.Step(2);
		Assert.IsType<PauseMenu>(main.menuManager.activeMenu);
	}

	[Fact]
	public void SettingsTogglesSurviveARestart()
	{
		StartAt(3);
		Assert.True(Program.Tap("MainMenu/SettingsButton"));
		Engine.Step(60);
		IMusicAudio audio = GameServices.GetAudioService();
		bool music = audio.IsMusicMuted();
		// Music and sound are both tapped. After the reset and a new boot, music stays flipped and
		// the service reports muted, so both settings were saved.
		Assert.True(Program.Tap("MainMenu/MusicButton"));
		Assert.True(Program.Tap("MainMenu/SoundButton"));
		Assert.NotEqual(music, audio.IsMusicMuted());

		Engine.Reset();
		Boot();
		Assert.NotEqual(music, GameServices.GetAudioService().IsMusicMuted());
		Assert.True(GameServices.GetAudioService().IsMuted());
	}

	[Fact]
	public void TheConsentEventMovesTheConsentToWhatItCarries()
	{
		World.Fresh();
		Boot();
		var payload = new System.Collections.Generic.Dictionary<string, object>();
		// The same dictionary is sent twice with the status swapped, and the manager follows
		// whichever event came last.
		payload["gdpr-boot-complete-payload-concent-status"] = ConsentStatus.DENY;
		EventDispatcher.DispatchEvent("gdpr-boot-complete", payload);
		Assert.Equal(ConsentStatus.DENY, Main.gdprManager.ConsentStatus);

		payload["gdpr-boot-complete-payload-concent-status"] = ConsentStatus.ACCEPT;
		EventDispatcher.DispatchEvent("gdpr-boot-complete", payload);
		Assert.Equal(ConsentStatus.ACCEPT, Main.gdprManager.ConsentStatus);
	}

	[Fact]
	public void AnAppPauseInAMatchSavesThePlayer()
	{
		StartMatchAt(4);
		PlayerUtils.EarnCurrency(55, Currency.Soft);
		// No Save is called here: the 355 after the reset, 300 starting gold plus 55, comes from
		// the save the app pause makes.
		Engine.SendApplicationPause(true);

		Engine.Reset();
		Boot();
		Assert.Equal(355, PlayerUtils.GetCurrency(Currency.Soft));
	}

	[Fact]
	public void TheMainMenuAsksForAReviewOnceFromItsStage()
	{
		// One stage below REVIEW_REQUEST_LEVEL, nothing is asked and nothing is stored.
		StartAt(Constants.REVIEW_REQUEST_LEVEL - 1);
		Assert.True(GameServices.GetReviewRequestService().ShouldAskForReview() == false);
		Assert.False(GameServices.GetDB().GetBool("review_requested", false));

		// StartAt begins from a fresh world again. At the threshold the main menu sets
		// review_requested, and ShouldAskForReview turns false, which keeps the request to one.
		StartAt(Constants.REVIEW_REQUEST_LEVEL);
		Assert.True(GameServices.GetDB().GetBool("review_requested", false));
		Assert.False(GameServices.GetReviewRequestService().ShouldAskForReview());
	}
}

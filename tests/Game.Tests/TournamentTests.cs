/*
 * Tests the tournament leaderboard popup, its weekly summary popup and the name popup it opens,
 * driving them through the tournament service and through taps on objects named by path. OpenScene
 * builds the host scene and uses reflection to put the three popups into MenuManager's private
 * menu table, each with its type and overlay flag. It also gives the leaderboard popup two scroll
 * views. Each test calls PrepareLeaderBoards, presents a popup and steps the engine, then reads
 * rows, texts and badges by child name. xUnit builds a new instance for each test, so the
 * constructor clears the leaderboard handlers before every test.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BrataRen.ALDATIA;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.GameBackend;
using MenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tournament of the other version: its popups have no menu type and no route in the code, so each test puts them
// under the host scene's MenuManager as a scene of that version would hold them, and presents them.
public class TournamentTests
{
	// The enum's chest-hunt values, the name the popups' texts and tutorial trigger give the tournament.
	const MenuType Tournament = MenuType.ChestHunt, Summary = MenuType.ChestHuntReward;

	public TournamentTests()
	{
		// What a new process starts without: the tournament popups of an earlier run, which never stop listening.
		foreach (FieldInfo f in typeof(GameEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) {
			// A field-like event keeps its handlers in a private static field of the same name, so
			// setting that field to null drops every handler at once.
			if (f.Name.StartsWith("OnLeaderboard")) f.SetValue(null, null);
		}
	}

	static Main OpenScene()
	{
		Main main = StartTests.StartAt(4);
		MenuManager manager = main.menuManager;
		// PresentMenu looks menus up in this private table, so popups added to it can be presented
		// by their MenuType.
		var menus = (Dictionary<MenuType, Menu>)typeof(MenuManager).GetField("_menus", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
		Engine.BeginScene();
		// The tournament popup is not an overlay, but the summary and name popups are, which is
		// why the summary's OK leads back to whichever menu was under it.
		TournamentPopup popup = AddMenu<TournamentPopup>(manager, "TournamentPopup", Tournament, false, menus);
		// Each tab's rows sit in a viewport under its scroll view, which the tab buttons show and hide.
		popup.leaderboardScroll = Scroll(popup, "leaderboardScroll", out popup.leaderboardContainer);
		popup.leaderboardLastWeekScroll = Scroll(popup, "leaderboardLastWeekScroll", out popup.leaderboardLastWeekContainer);
		TournamentSummaryPopup summary = AddMenu<TournamentSummaryPopup>(manager, "TournamentSummaryPopup", Summary, true, menus);
		// The scene's copy of this version's name popup, in place of the program's.
		AddMenu<BrataRen.ALDATIA.NameChangePopup>(manager, "TournamentNameChangePopup", MenuType.NameChangePopup, true, menus);
		Engine.EndScene();
		((GameObject)typeof(TournamentSummaryPopup).GetField("_chest", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(summary)).SetActive(false);
		return main;
	}

	static T AddMenu<T>(MenuManager manager, string name, MenuType type, bool overlay, Dictionary<MenuType, Menu> menus) where T : Menu
	{
		// The object is created inactive and is turned on only when its menu is presented.
		GameObject go = new GameObject(name);
		go.transform.SetParent(manager.transform);
		go.SetActive(false);
		go.AddComponent<CanvasGroup>();
		T menu = go.AddComponent<T>();
		// The menu's type and overlay flag are private, so reflection sets them before Init hands
		// the menu its manager.
		typeof(Menu).GetField("_type", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(menu, type);
		typeof(Menu).GetField("_isOverlay", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(menu, overlay);
		menu.Init(manager);
		// An indexer assignment, so a second menu of the same type replaces the first in the
		// table.
		menus[type] = menu;
		return menu;
	}

	static ScrollRect Scroll(Menu popup, string name, out GameObject container)
	{
		GameObject scroll = new GameObject(name);
		scroll.transform.SetParent(popup.transform);
		GameObject viewport = new GameObject("Viewport");
		viewport.transform.SetParent(scroll.transform);
		// Turns "leaderboardScroll" into "leaderboardContainer" and "leaderboardLastWeekScroll"
		// into "leaderboardLastWeekContainer".
		container = new GameObject(name.Replace("Scroll", "Container"));
		container.transform.SetParent(viewport.transform);
		container.AddComponent<RectTransform>();
		return scroll.AddComponent<ScrollRect>();
	}

	static string Text(Transform parent, string child)
	{
		// A missing child makes Find return null, and the test then fails with a
		// NullReferenceException rather than an assertion.
		return parent.Find(child).GetComponent<TextMeshProUGUI>().text;
	}

	static Transform OnlyRow(GameObject container)
	{
		// Exactly one row is expected, which is the player's own when the player has the board's
		// only score.
		Assert.Equal(1, container.transform.childCount);
		return container.transform.GetChild(0);
	}

	static int BadgeOf(Transform parent)
	{
		BadgeViewController badge = parent.GetComponentInChildren<BadgeViewController>();
		// A badge's number is the name of its sprite, so a sprite named "55" gives 55.
		return int.Parse(badge.badgeImage.sprite.name);
	}

	[Fact]
	public void AScoreSubmittedThroughTheServiceShowsThePlayerWithStarsAndBadge()
	{
		Main main = OpenScene();
		ITournamentService service = GameServices.GetTournamentService();
		service.PrepareLeaderBoards();
		main.menuManager.PresentMenu(Tournament);
		Engine.Step(2);
		TournamentPopup popup = Assert.IsType<TournamentPopup>(main.menuManager.activeMenu);
		// No score has been added yet, so the current board has no rows.
		Assert.Equal(0, popup.leaderboardContainer.transform.childCount);

		// 60 stars pass the first limit (50), which earns the lowest badge, Bronze (55).
		service.AddScore(60);
		Engine.Step();
		Assert.Equal(60, PlayerUtils.GetGame().player.stars);
		Assert.Equal(55, PlayerUtils.GetGame().player.currentTournamentBadge);
		Transform row = OnlyRow(popup.leaderboardContainer);
		Assert.Equal("1", Text(row, "rank"));
		Assert.Equal(PlayerUtils.GetGame().player.tournamentPlayerName, Text(row, "username"));
		Assert.Equal("60", Text(row, "starCount"));
		// The coloured background is active on the player's own row.
		Assert.True(row.Find("coloredBackground").gameObject.activeSelf);
		Assert.Equal(55, BadgeOf(row));
		Assert.True(popup.leaderboardScroll.gameObject.activeSelf);
		// The current week's tab is shown first, and the last week's scroll view is hidden.
		Assert.False(popup.leaderboardLastWeekScroll.gameObject.activeSelf);
		Assert.True(popup.footerRank.activeSelf);
		Assert.Single(popup.rankContainer.transform);
		// Nothing was played last week.
		Assert.True(Program.Tap("TournamentPopup/LastWeekTabButton"));
		Assert.True(popup.leaderboardLastWeekScroll.gameObject.activeSelf);
		Assert.Equal(0, popup.leaderboardLastWeekContainer.transform.childCount);

		Assert.True(Program.Tap("TournamentPopup/CloseTournament"));
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AWeekLaterTheSummaryShowsLastWeeksRankStarsAndBadge()
	{
		Main main = OpenScene();
		ITournamentService service = GameServices.GetTournamentService();
		service.PrepareLeaderBoards();
		service.AddScore(210);
		((LocalGameBackend)GameServices.GetBackendService()).clockOffset = TimeSpan.FromDays(7);
		service.PrepareLeaderBoards();

		main.menuManager.PresentMenu(Summary);
		Engine.Step(2);
		TournamentSummaryPopup summary = Assert.IsType<TournamentSummaryPopup>(main.menuManager.activeMenu);
		Transform popup = summary.transform;
		Assert.Equal(PlayerUtils.GetGame().player.tournamentPlayerName, Text(popup, "_username"));
		Assert.Equal("1", Text(popup, "_rank"));
		Assert.Equal("210", Text(popup, "_starCount"));
		// 210 stars pass the second limit (200): Silver (54), shown in place of the chest.
		Assert.Equal(54, BadgeOf(popup));
		Assert.False(popup.Find("_chest").gameObject.activeSelf);

		Assert.True(Program.Tap("TournamentSummaryPopup/_okButton"));
		// Presented straight from the main menu, the summary returns to the main menu.
		Assert.IsType<MainMenu>(main.menuManager.activeMenu);
		// Opened again, over the tournament, its OK closes just the popup.
		Engine.Step(2);
		main.menuManager.PresentMenu(Tournament);
		Engine.Step(2);
		main.menuManager.PresentMenu(Summary);
		Engine.Step(2);
		Assert.True(Program.Tap("TournamentSummaryPopup/_okButton"));
		Assert.IsType<TournamentPopup>(main.menuManager.activeMenu);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ABoardThatShowsThePlayerWithoutABadgeLeavesTheHighestBadge()
	{
		OpenScene();
		ITournamentService service = GameServices.GetTournamentService();
		service.PrepareLeaderBoards();
		// 10 stars earn no badge, so the player is on the board without one.
		service.AddScore(10);
		// highestBadge is set to Silver before the board loads again, and loading a board with no
		// badge for the player must not lower it.
		PlayerUtils.GetGame().player.highestBadge = 54;
		service.PrepareLeaderBoards();
		Assert.Equal(54, PlayerUtils.GetGame().player.highestBadge);
	}

	[Fact]
	public void AScoreTheServerRefusesIsFollowedByOneFetchOfTheBoards()
	{
		OpenScene();
		((LocalGameBackend)GameServices.GetBackendService()).scoreRefusal = new GameBackendServiceException("refused");
		int fetches = 0;
		// The handler counts each fetch and fails at the fourth, so a test that loops still ends.
		GameEvents.OnLeaderboardLoading += () => Assert.True(++fetches < 4, "the boards are fetched again and again");
		// The first fetch sends the score, which is refused.
		GameServices.GetTournamentService().PrepareLeaderBoards();
		// There are exactly two fetches: the first, which sends the refused score, and one more
		// after the refusal.
		Assert.Equal(2, fetches);
	}

	[Fact]
	public void TheNamePopupSetsTheNameThroughTheServiceOnceAndRefusesAShortOne()
	{
		Main main = OpenScene();
		ITournamentService service = GameServices.GetTournamentService();
		service.PrepareLeaderBoards();
		service.AddScore(10);
		main.menuManager.PresentMenu(Tournament);
		Engine.Step(2);
		TournamentPopup popup = (TournamentPopup)main.menuManager.activeMenu;
		Assert.True(Program.Tap("TournamentPopup/SetNameButton"));
		Engine.Step(2);
		Assert.IsType<BrataRen.ALDATIA.NameChangePopup>(main.menuManager.activeMenu);

		TMP_InputField input = GameObject.Find("TournamentNameChangePopup/_playerName").GetComponent<TMP_InputField>();
		input.text = "Abc";
		Assert.True(Program.Tap("TournamentNameChangePopup/OkButton"));
		// "Abc" is refused: the warning shows the localized invalid-name text, and no name change
		// is recorded.
		Assert.Equal(I2.Loc.ScriptLocalization.Get("key_ChestHuntNamePopupInvalid"), GameObject.Find("TournamentNameChangePopup/_warningText").GetComponent<TextMeshProUGUI>().text);
		Assert.False(PlayerUtils.GetGame().player.didChangePlayerName);

		input.text = "Merlin";
		Assert.True(Program.Tap("TournamentNameChangePopup/OkButton"));
		// An accepted name closes the name popup back to the tournament popup and renames the
		// player's row.
		Assert.Same(popup, main.menuManager.activeMenu);
		Assert.Equal("Merlin", PlayerUtils.GetGame().player.tournamentPlayerName);
		Assert.Equal("Merlin", Text(OnlyRow(popup.leaderboardContainer), "username"));

		// The name changes only once.
		Engine.Step(2);
		Assert.True(Program.Tap("TournamentPopup/SetNameButton"));
		Engine.Step(2);
		input.text = "Morgana";
		Assert.True(Program.Tap("TournamentNameChangePopup/OkButton"));
		// After one change, OK leaves the name popup open and the name stays as it was.
		Assert.IsType<BrataRen.ALDATIA.NameChangePopup>(main.menuManager.activeMenu);
		Assert.Equal("Merlin", PlayerUtils.GetGame().player.tournamentPlayerName);
		Assert.Empty(Engine.Exceptions);
	}
}

using System.Collections.Generic;
using BrataRen.Bounzy;
using BrataRen.Framework.Context;
using Entitas;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
	// What Main.InitializeGame does before anything reads the player.
	static PlayerData Boot()
	{
		GameServices.Initialize(null);
		ContextBuilder.Create().BeginContext("game_context").PutData("game_data", GameFactory.Create(), false).EndContext();
		return PlayerUtils.GetGame().player;
	}

	[Fact]
	public void ANewPlayerComesFromTheDataFilesAndSurvivesASaveAndALoad()
	{
		World.Fresh();
		PlayerData player = Boot();
		Assert.Equal(300, PlayerUtils.GetCurrency(Currency.Soft));
		int diamonds = PlayerUtils.GetCurrency(Currency.Hard);
		Assert.Equal(1, player.commander.level);
		Assert.NotEmpty(player.commander.units);

		PlayerUtils.EarnCurrency(50, Currency.Soft);
		PlayerUtils.EarnCurrency(7, Currency.Hard);
		PlayerUtils.Save();
		Engine.Reset();
		PlayerData loaded = Boot();

		Assert.Equal(350, PlayerUtils.GetCurrency(Currency.Soft));
		Assert.Equal(diamonds + 7, loaded.hardCurrency);
		Assert.Equal(player.commander.units.Count, loaded.commander.units.Count);
	}

	[Fact]
	public void SpendingMoreThanThePlayerHasChangesNothing()
	{
		World.Fresh();
		Boot();
		var changes = new List<int>();
		PlayerUtils.CurrencyChangedHandler handler = (currency, value) => changes.Add(value);
		PlayerUtils.OnCurrencyChanged += handler;

		Assert.False(PlayerUtils.SpendCurency(301, Currency.Soft));
		Assert.Equal(300, PlayerUtils.GetCurrency(Currency.Soft));
		Assert.True(PlayerUtils.SpendCurency(100, Currency.Soft));
		PlayerUtils.OnCurrencyChanged -= handler;

		Assert.Equal(200, PlayerUtils.GetCurrency(Currency.Soft));
		Assert.Equal(new[] { 200 }, changes);
	}

	[Fact]
	public void AWallUpgradeNeedsItsPriceAndTakesIt()
	{
		World.Fresh();
		int tier = Boot().commander.wall.currentTier;

		Assert.Equal(UpgradeInfo.INSUFFICENT_CURRENCY, PlayerUtils.CanUpgradeWall());
		Assert.False(PlayerUtils.UpgradeWall());
		Assert.Equal(tier, PlayerUtils.GetGame().player.commander.wall.currentTier);

		PlayerUtils.EarnCurrency(300, Currency.Soft);
		Assert.Equal(UpgradeInfo.AVAILABLE, PlayerUtils.CanUpgradeWall());
		Assert.True(PlayerUtils.UpgradeWall());
		WallData wall = PlayerUtils.GetGame().player.commander.wall;
		Assert.Equal(tier + 1, wall.currentTier);
		Assert.Equal(0, PlayerUtils.GetCurrency(Currency.Soft));
		Assert.Equal(750, wall.price);
	}

	[Fact]
	public void TheMagicWellUnlocksAtItsCommanderLevelOnce()
	{
		World.Fresh();
		Boot();
		GameData game = PlayerUtils.GetGame();

		Assert.False(PlayerUtils.CanUnlockMagicWell());
		game.player.commander.level = game.player.commander.magicWell.unlockOnCommanderLevel;
		Assert.True(PlayerUtils.CanUnlockMagicWell());

		PlayerUtils.UnlockMagicWell();
		Assert.Equal(1, PlayerUtils.GetMagicWellLevel());
		Assert.False(PlayerUtils.CanUnlockMagicWell());
	}

	[Fact]
	public void AnEntityJoinsAndLeavesAGroupAndAReactiveSystemSeesIt()
	{
		World.Fresh();
		Pools.sharedInstance.SetAllPools();
		Pool pool = Pools.sharedInstance.game;
		Group group = pool.GetGroup(GameMatcher.Position);
		Systems systems = new Feature("test").Add(pool.CreateSystem(new PositionSystem()));
		ViewController view = new GameObject("view").AddComponent<ViewController>();

		Entity entity = pool.CreateEntity().AddView(view).AddPosition(new Vector3(1, 2, 0));
		Assert.Equal(1, group.count);
		systems.Execute();
		Assert.Equal(new Vector3(1, 2, 0), view.transform.position);

		entity.RemovePosition();
		Assert.Equal(0, group.count);
		pool.DestroyEntity(entity);
	}
}

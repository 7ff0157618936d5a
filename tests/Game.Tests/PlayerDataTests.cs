/*
 * Boots the player data the way the game does and checks three things: the starting values, that
 * earned currency survives Save, Engine.Reset and a second boot, and that a failed spend changes
 * nothing.
 */
using System.Collections.Generic;
using BrataRen.Bounzy;
using BrataRen.Framework.Context;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
	// What Main.InitializeGame does before anything reads the player.
	static PlayerData Boot()
	{
		GameServices.Initialize(null);
		// Services are initialized and the game context built before PlayerUtils.GetGame reads the
		// player from it.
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
		// Boot builds a new context after the reset, so loaded is a separate object read from what
		// Save wrote. The 300 starting gold plus the 50 earned gives the 350 below.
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

		// With 300 gold, a spend of 301 fails and a spend of 100 succeeds, leaving 200. The
		// handler sees only that one change, so a refused spend raises no event. The handler is
		// removed before the asserts so the static event no longer holds this list.
		Assert.False(PlayerUtils.SpendCurency(301, Currency.Soft));
		Assert.Equal(300, PlayerUtils.GetCurrency(Currency.Soft));
		Assert.True(PlayerUtils.SpendCurency(100, Currency.Soft));
		PlayerUtils.OnCurrencyChanged -= handler;

		Assert.Equal(200, PlayerUtils.GetCurrency(Currency.Soft));
		Assert.Equal(new[] { 200 }, changes);
	}
}

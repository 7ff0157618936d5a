/*
 * Every method reads and writes the one GameData fetched from the framework context on each call,
 * so changes are seen everywhere without passing state around. Currency changes go through
 * ChangeCurrency, which raises OnCurrencyChanged and refreshes the UI binding context. Building
 * upgrades follow the order check, spend, change the building, Save, then UpdateContext. Save
 * writes two JSON strings, one for the player snapshot and one for the hero units. Load rebuilds
 * the player and applies the forge to each unit again. Purchase flags live straight in the
 * database, outside the snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrataRen.DataBinding.Core;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// The player's data in the shared game data: load and save, currencies, levels, buildings,
	/// purchases and chests. Buildings and heroes are paid in gold.
	/// </summary>
	public static class PlayerUtils
	{
		// The same keys as StoreManager, so both read one flag.
		const string REMOVE_ADS_KEY = "has_remove_ads";
		const string SKIP_RV_KEY = "has_skip_rv";
		const string STARTER_PACK_KEY = "has_starter_pack";

		/// <summary>
		/// Receives the currency and its balance after the change.
		/// </summary>
		public delegate void CurrencyChangedHandler(Currency currency, int value);

		/// <summary>
		/// Raised only from ChangeCurrency, so SetStars does not raise it.
		/// </summary>
		public static event CurrencyChangedHandler OnCurrencyChanged;
		/// <summary>
		/// Raised once per EarnExperience call, however many levels are gained.
		/// </summary>
		public static event Action OnPlayerLevelUp;
		/// <summary>
		/// Raised after the stage counter rises. No save happens first.
		/// </summary>
		public static event Action OnStageLevelUp;

		public static GameData GetGame()
		{
			// The direct cast throws if the stored object is not a GameData.
			return (GameData)BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "game_data");
		}

		#region SAVE
		public static PlayerData Load()
		{
			// An empty stored string stands for a first run and gives the default player.
			string json = GameServices.GetDB().GetString(Constants.SAVE_GAME_KEY, string.Empty);
			PlayerData player = json == string.Empty ? PlayerFactory.CreateDefault() : PlayerFactory.LoadFromSavedData(json);
			// The forge bonus is not part of the saved units, so it is applied again on every
			// load.
			foreach (UnitData unit in player.commander.units)
			{
				UnitUtils.ApplyForge(unit, player.commander.forge);
			}
			return player;
		}

		public static void Save()
		{
			GameData game = GetGame();
			PlayerData player = game.player;
			CommanderData commander = player.commander;
			// Units are cut down to type and id and chests are copied field by field; tutorials
			// are written as they are.
			PlayerSaveData data = new PlayerSaveData
			{
				stageLevel = player.stageLevel,
				softCurrency = player.softCurrency,
				hardCurrency = player.hardCurrency,
				stars = player.stars,
				lastTournamentDay = player.lastTournamentDay,
				highestBadge = player.highestBadge,
				currentTournamentBadge = player.currentTournamentBadge,
				tournamentPlayerName = player.tournamentPlayerName,
				didChangePlayerName = player.didChangePlayerName,
				userGainedNewBadge = player.userGainedNewBadge,
				currentTournamentEnded = player.currentTournamentEnded,
				previousStageIndex = player.previousStageIndex,
				didIAP = player.didIAP,
				canSeeAds = player.canSeeAds,
				level = commander.level,
				experience = commander.experience,
				barracksTier = commander.barracks.currentTier,
				forgeTier = commander.forge.currentTier,
				forgeUnitPower = commander.forge.unitPower,
				wallTier = commander.wall.currentTier,
				wallHealth = commander.wall.health,
				magicWellTier = commander.magicWell.currentTier,
				units = commander.units.Select(u => new UnitSaveData { type = u.type, id = u.id }).ToArray(),
				tutorials = player.tutorials,
				chests = player.chests.Select(c => new ChestSaveData { earnedStage = c.earnedStage, softCurrency = c.softCurrency, hardCurrency = c.hardCurrency }).ToArray()
			};
			// The player snapshot and the heroes are written under separate keys;
			// HeroUnitUtils.Load reads the second one.
			GameServices.GetDB().SetString(Constants.SAVE_GAME_KEY, JsonConvert.SerializeObject(data), true);
			GameServices.GetDB().SetString(HeroUnitUtils.SAVE_KEY, JsonConvert.SerializeObject(game.heroUnits), true);
		}

		// Values for the screens' data bindings.
		public static void UpdateContext()
		{
			// Every currency change and building upgrade calls this, so all keys are rewritten
			// each time.
			PlayerData player = GetGame().player;
			CommanderData commander = player.commander;
			BrataRen.DataBinding.Core.Context ui = ContextManager.Inst["ui"];
			ui.SetValue("player.gold", player.softCurrency);
			ui.SetValue("player.diamonds", player.hardCurrency);
			ui.SetValue("player.stars", player.stars);
			ui.SetValue("player.stage", player.stageLevel);
			ui.SetValue("commander.level", commander.level);
			ui.SetValue("commander.experience", commander.experience);
			// The value shown is the total needed for the next level, not the amount left; at
			// level 3 it is GetLevelExperience(4).
			ui.SetValue("commander.nextLevelExperience", GetLevelExperience(commander.level + 1));
			ui.SetValue("army.size", commander.units.Count);
			ui.SetValue("army.damage", GetTotalArmyDamage());
			// One key per UnitType name, for example "army." plus the enum name, counted through
			// UnitUtils.GetUnits.
			foreach (UnitType type in Enum.GetValues(typeof(UnitType)))
			{
				ui.SetValue("army." + type, UnitUtils.GetUnits(type).Count);
			}
			ui.SetValue("wall.level", commander.wall.currentTier);
			ui.SetValue("wall.health", commander.wall.health);
			// A preview of the health after one more tier.
			ui.SetValue("wall.nextHealth", commander.wall.health + commander.wall.healthPerLevel);
			ui.SetValue("wall.price", commander.wall.price);
			// The status keys hold an UpgradeInfo value, not a bool.
			ui.SetValue("wall.status", CanUpgradeWall());
			ui.SetValue("barracks.level", commander.barracks.currentTier);
			ui.SetValue("forge.level", commander.forge.currentTier);
			ui.SetValue("forge.unitPower", commander.forge.unitPower);
			ui.SetValue("magicwell.level", commander.magicWell.currentTier);
			ui.SetValue("magicwell.price", commander.magicWell.price);
			ui.SetValue("magicwell.status", CanUpgradeMagicWell());
		}
		#endregion

		#region CURRENCY
		public static int GetCurrency(Currency currency)
		{
			PlayerData player = GetGame().player;
			switch (currency)
			{
				case Currency.Soft:
					return player.softCurrency;
				case Currency.Hard:
					return player.hardCurrency;
				case Currency.Star:
					return player.stars;
				// Any currency other than the three handled reads as 0.
				default:
					return 0;
			}
		}

		/// <summary>
		/// Without save the change stays in memory until a later Save.
		/// </summary>
		public static void EarnCurrency(int amount, Currency currency, bool save = false)
		{
			ChangeCurrency(amount, currency);
			if (save)
			{
				Save();
			}
		}

		// Spends nothing and returns false when the balance is short.
		public static bool SpendCurency(int amount, Currency currency)
		{
			// A balance equal to the amount is enough: a balance of 50 can spend 50, leaving 0.
			if (GetCurrency(currency) < amount)
			{
				return false;
			}
			ChangeCurrency(-amount, currency);
			return true;
		}

		/// <summary>
		/// amount is negative when spending. No floor is applied here, so the check happens in
		/// SpendCurency.
		/// </summary>
		static void ChangeCurrency(int amount, Currency currency)
		{
			GameData game = GetGame();
			// An unhandled currency changes nothing, yet the event still fires with 0 and the
			// context is refreshed.
			switch (currency)
			{
				case Currency.Soft:
					game.player.softCurrency += amount;
					break;
				case Currency.Hard:
					game.player.hardCurrency += amount;
					break;
				case Currency.Star:
					game.player.stars += amount;
					break;
			}
			if (OnCurrencyChanged != null)
			{
				// The balance is read back after the change, so listeners get the new total and
				// not the delta.
				OnCurrencyChanged(currency, GetCurrency(currency));
			}
			UpdateContext();
		}
		#endregion

		#region LEVELS
		public static int GetCurrentStage()
		{
			return GetGame().player.stageLevel;
		}

		public static int GetCommanderLevel()
		{
			return GetGame().player.commander.level;
		}

		public static int GetStars()
		{
			return GetGame().player.stars;
		}

		/// <summary>
		/// Overwrites stars directly, without the event or a UI refresh that ChangeCurrency gives.
		/// </summary>
		public static void SetStars(int stars, bool save)
		{
			GetGame().player.stars = stars;
			if (save)
			{
				Save();
			}
		}

		public static bool HaveEnoughStarForTournament()
		{
			// Having exactly the limit is enough.
			return GetStars() >= Constants.TOURNAMENT_STAR_LIMIT;
		}

		public static void ResetPlayerName()
		{
			GameData game = GetGame();
			// Integer Random.Range leaves out its upper bound, so the suffix runs from 1984840 to
			// 9435429.
			game.player.tournamentPlayerName = "Guest" + UnityEngine.Random.Range(1984840, 9435430);
			game.player.didChangePlayerName = false;
			// Saved at once, unlike the setters that take a save flag.
			Save();
		}

		// A won stage: the next one comes up and its attempt count starts again.
		public static void StageLevelUp()
		{
			GameData game = GetGame();
			// No save happens here.
			game.player.stageLevel++;
			// Reset to 0 so that CreateWorld's pre-increment gives the first match on the new
			// stage index 1.
			game.player.previousStageIndex = 0;
			if (OnStageLevelUp != null)
			{
				OnStageLevelUp();
			}
		}

		// Experience adds up over the game; each level has a total to reach (GetLevelExperience).
		// A level-up sets the flag that makes the main menu show the level banner.
		public static void EarnExperience(int experience)
		{
			GameData game = GetGame();
			// The level before the gain, used to tell whether any level was reached.
			int level = game.player.commander.level;
			game.player.commander.experience += experience;
			// The loop lets one big gain cross several levels. With 100 needed for level 2, 250
			// for level 3 and more than 300 for level 4, going from 90 to 300 raises level 1 to 3.
			while (game.player.commander.experience >= GetLevelExperience(game.player.commander.level + 1))
			{
				game.player.commander.level++;
			}
			if (game.player.commander.level > level)
			{
				// The flag is written to the database at once, while the new level and experience
				// wait for a later Save.
				GameServices.GetDB().SetBool(Constants.HAS_LEVELED_UP_KEY, true, true);
				AnalyticsUtils.SendLevelUpEvent(game.player.commander.level);
				if (OnPlayerLevelUp != null)
				{
					OnPlayerLevelUp();
				}
			}
		}

		// Total experience for a level: levelTwoExperience for level 2, then experienceBase grown by
		// the commander's modifiers.
		static int GetLevelExperience(int level)
		{
			CommanderData commander = GetGame().player.commander;
			// Any level up to 2, including 1, gives levelTwoExperience; Calculate covers level 3
			// and up.
			return level <= 2 ? commander.levelTwoExperience : CalcUtils.Calculate(commander.experienceBase, commander.experienceModifiers, level);
		}

		public static int GetTotalArmyDamage()
		{
			// Sums damage over the commander's units; an empty army gives 0.
			return GetGame().player.commander.units.Sum(u => u.damage);
		}

		// At the player's current stage.
		public static int GetEnemyTypeHealth(string enemyType)
		{
			// Builds a whole enemy only to read its health.
			return EnemyFactory.CreateForStage(GetCurrentStage(), enemyType).health;
		}
		#endregion

		#region BUILDINGS
		public static int GetWallLevel()
		{
			return GetGame().player.commander.wall.currentTier;
		}

		public static int GetBarracksLevel()
		{
			return GetGame().player.commander.barracks.currentTier;
		}

		public static int GetForgeLevel()
		{
			return GetGame().player.commander.forge.currentTier;
		}

		public static int GetMagicWellLevel()
		{
			return GetGame().player.commander.magicWell.currentTier;
		}

		public static UpgradeInfo CanUpgradeWall()
		{
			WallData wall = GetGame().player.commander.wall;
			// The max level is checked before the money, so a maxed wall reports MAX_LEVEL even
			// when gold is short.
			if (wall.currentTier >= wall.maxLevel)
			{
				return UpgradeInfo.MAX_LEVEL;
			}
			return GetCurrency(Currency.Soft) < wall.price ? UpgradeInfo.INSUFFICENT_CURRENCY : UpgradeInfo.AVAILABLE;
		}

		// Each tier adds healthPerLevel to the wall and priceGainPerLevel to the next price.
		public static bool UpgradeWall()
		{
			// Passing the check means the balance covers the price, so the spend's result is not
			// read.
			if (CanUpgradeWall() != UpgradeInfo.AVAILABLE)
			{
				return false;
			}
			GameData game = GetGame();
			SpendCurency(game.player.commander.wall.price, Currency.Soft);
			// For example, a tier 2 wall with health 500, healthPerLevel 100, price 300 and
			// priceGainPerLevel 50 becomes tier 3 with health 600 and a next price of 350.
			game.player.commander.wall.currentTier++;
			game.player.commander.wall.health += game.player.commander.wall.healthPerLevel;
			game.player.commander.wall.price += game.player.commander.wall.priceGainPerLevel;
			Save();
			// ChangeCurrency already refreshed the context during the spend, but before the tier
			// changed; this refresh shows the new tier.
			UpdateContext();
			return true;
		}

		// A barracks tier is a bought unit (UnitUtils.BuyUnit): the next needs a free slot, and the
		// experience and the gold that the barracks' modifiers give for the current tier.
		public static bool CanUpgradeBarracks()
		{
			// The experience is compared with the threshold for the current tier, not the next
			// one: at tier 2 it needs Calculate(unlockXPBase, unlockXPModifiers, 2). The tier is
			// not raised here.
			CommanderData commander = GetGame().player.commander;
			BarracksData barracks = commander.barracks;
			return barracks.currentTier < barracks.maxLevel && UnitUtils.IsUnitSlotAvailable()
				&& commander.experience >= CalcUtils.Calculate(barracks.unlockXPBase, barracks.unlockXPModifiers, barracks.currentTier)
				&& GetCurrency(Currency.Soft) >= GetBarracksPrice(barracks.currentTier);
		}

		internal static int GetBarracksPrice(int tier)
		{
			BarracksData barracks = GetGame().player.commander.barracks;
			// The price depends only on the tier passed in, from the barracks' cost base and
			// modifiers.
			return CalcUtils.Calculate(barracks.upgradeCostBase, barracks.upgradeCostModifiers, tier);
		}

		// Each tier adds unitPowerGainPerLevel to every unit and priceGainPerLevel to the price.
		public static bool UpgradeForge()
		{
			GameData game = GetGame();
			// Here the spend itself is the balance check. The max-level test runs first, so a
			// maxed forge never takes gold.
			if (game.player.commander.forge.currentTier >= game.player.commander.forge.maxLevel || !SpendCurency(game.player.commander.forge.price, Currency.Soft))
			{
				return false;
			}
			game.player.commander.forge.currentTier++;
			game.player.commander.forge.unitPower += game.player.commander.forge.unitPowerGainPerLevel;
			game.player.commander.forge.price += game.player.commander.forge.priceGainPerLevel;
			// Each unit gets the new forge applied, the same step that Load runs.
			foreach (UnitData unit in game.player.commander.units)
			{
				UnitUtils.ApplyForge(unit, game.player.commander.forge);
			}
			Save();
			UpdateContext();
			return true;
		}

		public static UpgradeInfo CanUpgradeMagicWell()
		{
			MagicWellData magicWell = GetGame().player.commander.magicWell;
			// Tier 0 means locked and is reported before the max check. A maxed well reports
			// MAXED, where the wall uses MAX_LEVEL.
			if (magicWell.currentTier == 0)
			{
				return UpgradeInfo.NOT_YET_UNLOCKED;
			}
			if (magicWell.currentTier >= magicWell.maxLevel)
			{
				return UpgradeInfo.MAXED;
			}
			return GetCurrency(Currency.Soft) < magicWell.price ? UpgradeInfo.INSUFFICENT_CURRENCY : UpgradeInfo.AVAILABLE;
		}

		// The well is locked (tier 0) until the commander reaches its level.
		public static bool CanUnlockMagicWell()
		{
			CommanderData commander = GetGame().player.commander;
			// Both must hold: the well is still at tier 0 and the commander has reached
			// unlockOnCommanderLevel.
			return commander.magicWell.currentTier == 0 && commander.level >= commander.magicWell.unlockOnCommanderLevel;
		}

		// A tier lets the heroes go one level higher (HeroUnitUtils.UpgradeHeroUnit).
		public static bool UpgradeMagicWell()
		{
			if (CanUpgradeMagicWell() != UpgradeInfo.AVAILABLE)
			{
				return false;
			}
			GameData game = GetGame();
			// The check above guarantees this spend succeeds.
			SpendCurency(game.player.commander.magicWell.price, Currency.Soft);
			game.player.commander.magicWell.currentTier++;
			game.player.commander.magicWell.price += game.player.commander.magicWell.priceGainPerLevel;
			Save();
			UpdateContext();
			return true;
		}

		public static void UnlockMagicWell()
		{
			// Tier 1 adds (1 - 1) * priceGainPerLevel, which is 0, so the price stays as it is.
			SetMagicWellTier(1);
		}

		// At start-up a commander already past the well's level gets one tier more for every
		// onboardLevelDiff levels above it.
		public static void OnboardMagicWell()
		{
			MagicWellData magicWell = GetGame().player.commander.magicWell;
			int levelsAbove = GetCommanderLevel() - magicWell.unlockOnCommanderLevel;
			// For example, an unlock level of 10, commander level 17 and onboardLevelDiff 3 give 1
			// + 7 / 3 = 3 by integer division, capped at maxLevel. onboardLevelDiff must not be 0.
			SetMagicWellTier(Mathf.Min(1 + levelsAbove / magicWell.onboardLevelDiff, magicWell.maxLevel));
		}

		// From tier 0; the price grows as PlayerFactory.LoadFromSavedData rebuilds it.
		static void SetMagicWellTier(int tier)
		{
			GameData game = GetGame();
			game.player.commander.magicWell.currentTier = tier;
			// Assumes the price still holds the tier-1 value: tier 3 adds 2 * priceGainPerLevel on
			// top of it.
			game.player.commander.magicWell.price += (tier - 1) * game.player.commander.magicWell.priceGainPerLevel;
			Save();
			UpdateContext();
		}
		#endregion

		#region PURCHASES
		public static void AddRemoveAds()
		{
			// The purchase flags are saved in the database at once, outside PlayerSaveData.
			GameServices.GetDB().SetBool(REMOVE_ADS_KEY, true, true);
		}

		public static bool HasRemoveAds()
		{
			return GameServices.GetDB().GetBool(REMOVE_ADS_KEY, false);
		}

		public static void AddSkipRV()
		{
			GameServices.GetDB().SetBool(SKIP_RV_KEY, true, true);
		}

		public static bool HasSkipRV()
		{
			return GameServices.GetDB().GetBool(SKIP_RV_KEY, false);
		}

		public static void AddStartedPack()
		{
			GameServices.GetDB().SetBool(STARTER_PACK_KEY, true, true);
		}

		public static bool HasStarterPack()
		{
			return GameServices.GetDB().GetBool(STARTER_PACK_KEY, false);
		}

		public static bool DidIAP()
		{
			// Unlike the flags above, didIAP lives in the player data and is saved with it.
			return GetGame().player.didIAP;
		}

		public static void SetDidIAP(bool value, bool save)
		{
			GetGame().player.didIAP = value;
			if (save)
			{
				Save();
			}
		}
		#endregion

		#region CHESTS
		public static int GetChestCount()
		{
			return GetGame().player.chests.Count;
		}

		// The newest chest, or null without one.
		public static ChestData? GetLastChest()
		{
			List<ChestData> chests = GetGame().player.chests;
			// The newest chest is the one GiveStageChest appended last. The cast lets both
			// branches share the nullable type.
			return chests.Count == 0 ? (ChestData?)null : chests[chests.Count - 1];
		}

		// Opening takes the chest away and pays its trophy points as stars; the caller pays the
		// currencies.
		public static void OpenChest(ChestData chest, bool save)
		{
			// List.Remove uses Equals and takes out only the first match; its result is ignored,
			// so the stars are paid even if no chest matched.
			GetGame().player.chests.Remove(chest);
			// Stars go through ChangeCurrency, so the event and UI refresh happen even when save
			// is false.
			ChangeCurrency(CalcUtils.CalculateTP(chest.earnedStage), Currency.Star);
			if (save)
			{
				Save();
			}
		}

		public static void GiveStageChest(ChestData chest, bool save)
		{
			// Appended to the end, so GetLastChest returns it next.
			GetGame().player.chests.Add(chest);
			if (save)
			{
				Save();
			}
		}
		#endregion

		// A match on the player's stage: the stage's layout from EnemyFactory, its results empty.
		public static GameData CreateWorld()
		{
			GameData game = GetGame();
			// The layout comes from the current stage level before any change here.
			StageData stage = EnemyFactory.CreateStage(game.player.stageLevel);
			stage.level = game.player.stageLevel;
			// Pre-increment: after StageLevelUp the first match gets index 1 and a retry gets 2.
			// The raised index is not saved here.
			stage.index = ++game.player.previousStageIndex;
			// Fresh collections, so no result carries over from an earlier match.
			stage.attackDurations = new List<float>();
			stage.powerUpCounts = new Dictionary<string, int>();
			stage.enemyDamages = new Dictionary<string, int>();
			stage.heroUsage = new Dictionary<string, HeroUsageData>();
			// Replaces any earlier world; the same shared GameData is returned.
			game.world = new WorldData { stage = stage };
			return game;
		}
	}
}

/*
 * Reads, queries and upgrades the hero units held in the shared game data. Gold is charged and the
 * game saved through PlayerUtils. The magic well's tier caps hero levels.
 */
using System.Linq;

namespace BrataRen.Bounzy
{
	public static class HeroUnitUtils
	{
		// PlayerUtils.Save writes the heroes under this key.
		internal const string SAVE_KEY = "saveherounits";

		public static HeroUnitData[] Load()
		{
			string json = GameServices.GetDB().GetString(SAVE_KEY, string.Empty);
			// An empty stored string means no save exists yet, so the default heroes are built
			// instead.
			return json == string.Empty ? HeroUnitFactory.CreateDefault() : HeroUnitFactory.LoadFromSavedData(json);
		}

		public static HeroUnitData GetHeroUnitOfType(HeroType type)
		{
			// First throws if no hero has the type, so every HeroType needs a hero in the data.
			return PlayerUtils.GetGame().heroUnits.First(h => h.heroType == type);
		}

		public static HeroUnitData[] GetUnlockedHeroUnitsOfType(HeroUnitType type)
		{
			// Level 0 counts as locked, so those heroes are left out.
			return PlayerUtils.GetGame().heroUnits.Where(h => h.type == type && h.level > 0).ToArray();
		}

		// A hero goes up to the magic well's level, for price + level * priceGainPerLevel gold.
		public static bool UpgradeHeroUnit(HeroType type)
		{
			HeroUnitData hero = GetHeroUnitOfType(type);
			// CanUpgrade has already checked the same price against the balance, so the spend
			// below always succeeds.
			if (!CanUpgrade(hero))
			{
				return false;
			}
			PlayerUtils.SpendCurency(UpgradePrice(hero), Currency.Soft);
			hero.level++;
			PlayerUtils.Save();
			return true;
		}

		/// <summary>
		/// The level cap is strict: with a well at tier 3, a hero can go from 2 to 3 but not past
		/// 3.
		/// </summary>
		internal static bool CanUpgrade(HeroUnitData hero)
		{
			return hero.level < PlayerUtils.GetMagicWellLevel() && PlayerUtils.GetCurrency(Currency.Soft) >= UpgradePrice(hero);
		}

		static int UpgradePrice(HeroUnitData hero)
		{
			// For example, price 100, level 2 and priceGainPerLevel 50 give 100 + 2 * 50 = 200
			// gold.
			return hero.price + hero.level * hero.priceGainPerLevel;
		}

		// Onboarding at start-up gives every locked hero level 1.
		public static void OnboardHeroUnits()
		{
			foreach (HeroUnitData hero in PlayerUtils.GetGame().heroUnits)
			{
				// Heroes already above level 0 keep their level; the game is saved once, after the
				// loop.
				if (hero.level == 0)
				{
					hero.level = 1;
				}
			}
			PlayerUtils.Save();
		}
	}
}

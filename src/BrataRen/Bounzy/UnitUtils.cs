using System.Collections.Generic;
using System.Linq;

namespace BrataRen.Bounzy
{
	public static class UnitUtils
	{
		static CommanderData commander
		{
			get
			{
				return PlayerUtils.GetGame().player.commander;
			}
		}

		public static List<UnitData> GetUnits(UnitType type)
		{
			return commander.units.Where(u => u.type == type).ToList();
		}

		public static int GetUnitCount()
		{
			return commander.units.Count;
		}

		public static bool IsUnitSlotAvailable()
		{
			return commander.units.Count < commander.barracks.maxUnits;
		}

		// The type with fewer units; frontline on a tie.
		public static UnitType GetAvailableSlot()
		{
			return GetUnits(UnitType.Backside).Count < GetUnits(UnitType.Frontline).Count ? UnitType.Backside : UnitType.Frontline;
		}

		// Every unit has the forge's level, whatever its type.
		public static int GetUnitLevel(UnitType type)
		{
			return commander.forge.currentTier;
		}

		public static UnitData AddNewUnit(UnitType type)
		{
			UnitData unit = UnitFactory.CreateBaseUnit(type);
			ApplyForge(unit, commander.forge);
			commander.units.Add(unit);
			PlayerUtils.Save();
			return unit;
		}

		public static bool CanUpgradeHeroes()
		{
			return PlayerUtils.GetGame().heroUnits.Any(HeroUnitUtils.CanUpgrade);
		}

		// Pays the barracks' next tier for a unit of the type.
		public static bool BuyUnit(UnitType type)
		{
			if (!PlayerUtils.CanUpgradeBarracks())
			{
				return false;
			}
			PlayerUtils.SpendCurency(PlayerUtils.GetBarracksPrice(commander.barracks.currentTier), Currency.Soft);
			PlayerUtils.GetGame().player.commander.barracks.currentTier++;
			AddNewUnit(type);
			PlayerUtils.UpdateContext();
			return true;
		}

		// Takes the newest unit of the type away and gives back half of what the last tier cost;
		// the army keeps at least one unit.
		public static bool SellUnit(UnitType type)
		{
			UnitData unit = GetUnits(type).LastOrDefault();
			if (unit == null || commander.units.Count == 1)
			{
				return false;
			}
			commander.units.Remove(unit);
			if (commander.barracks.currentTier > 1)
			{
				PlayerUtils.GetGame().player.commander.barracks.currentTier--;
				PlayerUtils.EarnCurrency(PlayerUtils.GetBarracksPrice(commander.barracks.currentTier) / 2, Currency.Soft);
			}
			PlayerUtils.Save();
			PlayerUtils.UpdateContext();
			return true;
		}

		internal static void ApplyForge(UnitData unit, ForgeData forge)
		{
			unit.powerLevel = forge.currentTier;
			unit.damage = forge.unitPower;
		}
	}
}

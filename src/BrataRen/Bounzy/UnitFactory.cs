/*
 * Builds units at power level 1; CreateBaseUnit gives each one a fresh GUID id as 32 hex digits.
 */
using System;

namespace BrataRen.Bounzy
{
	public static class UnitFactory
	{
		public static UnitData CreateBaseUnit(UnitType type)
		{
			return CreateUnit(type, Guid.NewGuid().ToString("N"));
		}

		public static UnitData CreateUnit(UnitType type, string id)
		{
			return new UnitData { id = id, type = type, powerLevel = 1 };
		}
	}
}

using UnityEngine;

namespace BrataRen.Bounzy
{
	public static class CalcUtils
	{
		// Level 1 is the base value; each later level applies the modifier with the highest
		// fromLevel not above it. For example, base 100 with "multiply" 1.5 from level 2 gives 225
		// at level 3.
		public static int Calculate(int baseValue, Modifier[] modifiers, int level)
		{
			float value = baseValue;
			for (int l = 2; l <= level; l++)
			{
				Modifier modifier = null;
				foreach (Modifier m in modifiers)
				{
					if (m.fromLevel <= l && (modifier == null || m.fromLevel >= modifier.fromLevel))
					{
						modifier = m;
					}
				}
				if (modifier != null)
				{
					value = modifier.action == "add" ? value + modifier.value : value * modifier.value;
				}
			}
			return Mathf.RoundToInt(value);
		}

		// Trophy points (stars) of a chest earned on a stage: one per TP_CONST stages begun, so
		// stages 1 to 20 give 1 and stage 21 gives 2.
		public static int CalculateTP(int stage)
		{
			return Mathf.CeilToInt(stage / (float)Constants.TP_CONST);
		}
	}
}

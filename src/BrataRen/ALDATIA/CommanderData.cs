/*
 * Value struct holding a commander's level, experience settings, starting frontline and backside
 * sizes, position, units, and the data of four structures.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public struct CommanderData
	{
		public int level;
		public int experience;

		public int experienceBase;
		public int levelTwoExperience;
		public Modifier[] experienceModifiers;

		public int initialFrontlineSize;
		public int initialBacksideSize;

		public Vector3 position;
		
		/// <summary>
		/// A default-constructed struct leaves this list null, while the nested structs below start
		/// zeroed.
		/// </summary>
		public List<UnitData> units;
		public BarracksData barracks;
		public ForgeData forge;
		public WallData wall;
		public MagicWellData magicWell;
	};
}

using System.Collections.Generic;

namespace BrataRen.Bounzy
{
	/// <summary>
	/// Struct copies share healthModifiers, healthOverrides and currencyModifiers, so a change made
	/// through one copy shows in the others.
	/// </summary>
	public struct EnemyData
	{
		//Basic Properties
		public string id;
		public string type;

		public int health;
		public Modifier[] healthModifiers;
		public Dictionary<string, int> healthOverrides;

		public int damage;

		//Behaviour
		public bool isRanged;
		public float rangedProbability; //Chance of spawning as ranged in waves

		public bool hasShield;
		public float shieldProbability; //Chance of spawning with a shield in waves

		//Reward & Interactions
		public int currencyReward;
		public Modifier[] currencyModifiers;

		public int xpReward;
		public float xpMultiplier;

		public Size size;

		//Client
		public string prefab;
	};
}

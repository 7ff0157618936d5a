/*
 * Value struct for one stage run, holding its setup (level, wave count and index, strong-enemy
 * waves, spawn chance, chest wave, shield and ranged start levels, enemy counts), reward flags,
 * the wave grid, and the player's results, power-up counts and hero usage for that run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Bounzy
{	
	public struct StageData
	{
		public int level;
		public int waveCount;
		public int currentWaveIndex;

		//Enemies
		public int[] strongEnemySpawnWaves;
		public float strongSpawnChance;
		public int chestWave;
		public int[] superStrongEnemySpawnWaves;
		public int shieldedEnemyStartLevel;
		public int rangedEnemyStartLevel;
		public Dictionary<string, Range> enemyCounts;

		//Rewards
		public bool isChestDropped;

		//NOTE: Not saved
		public bool isKeyDropped;
		public bool isKeyAnimationFinished;


		//NOTE: we use 2D array to be able to serialise it
		public int[,] waves;
		/// <summary>
		/// This list and every later reference field (the nullable chest and the dictionaries)
		/// start null or empty-valued in a default struct, so assign them before use.
		/// </summary>
		public List<float> attackDurations;

		//User Results
		public float duration;
		public int index;
		public int attackCount;
		public int hitCount;
		public int goldEarned;
		public int goldSpent;
		public int diamondEarned;
		public int damageTaken;
		public int damageDealt;
		public int enemiesKilled;
		public int initialTotalUnitDamage;
		public int commanderHealth;
		public int fastForwardUsed;
		public int cancelAttackUsed;

		public int xpEarned;
		public int deathWave;

		//Instant Help
		public int useableLightningPowerUp;
		public int useableMeteorPowerUp;

		//NOTE: Not saved
		public ChestData? chest;
		/// <summary>
		/// Counts keyed by string; reading a missing key with the indexer throws
		/// KeyNotFoundException, so seed entries or use TryGetValue.
		/// </summary>
		public Dictionary<string, int> powerUpCounts;
		public Dictionary<string, int> enemyDamages;

		public Dictionary<string, HeroUsageData> heroUsage;
	}
}

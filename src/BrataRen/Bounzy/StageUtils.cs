/*
 * Reads and updates per-stage statistics kept on the game data's world.stage record, fetching that
 * record from the framework context on every call so each read sees the current stage. Gameplay
 * code records events through the add, increase, set and use methods, and the get methods return
 * the totals. When the game initializes, a registered listener stores the commander's wall health
 * and the army's total damage on the stage. Chest, key and power-up state live on the same record.
 * GetPossibleGold estimates the gold left in waves not yet played, and AddSoftCurrencyToChest
 * folds that estimate into a dropped chest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using BrataRen.Framework.Context;
using BrataRen.DataBinding.Core;
using BrataRen.Bounzy;
using UnityEngine.Events;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public static class StageUtils
	{
		#region PRIVATE_VARIABLES
		/// <summary>
		/// Running total of upcoming ranged enemy damage, held in this static field rather than on
		/// the stage record, so it is not part of the game data.
		/// </summary>
		static int _upcomingRangedEnemyDamage;
		#endregion
		
		#region STATIC_CONSTRUCTOR
		/// <summary>
		/// Runs on first use of the class, so the listener is registered only if the class is
		/// touched before the game initializing event fires.
		/// </summary>
		static StageUtils()
		{
			// Snapshots starting values onto the stage when the game initializes: the commander's
			// wall health and the army's current total damage.
			GameController.OnGameInitializing.AddListener((game) => {
				SetCommanderHealth(game.player.commander.wall.health);
				SetInitialArmyDamage(PlayerUtils.GetTotalArmyDamage());
			});
		}
		#endregion

		#region HELPER_PROPERTIES
		/// <summary>
		/// Looked up through the framework context on each access with no caching; the cast assumes
		/// the stored value is GameData.
		/// </summary>
		static GameData game
		{
			get
			{
				return (GameData) BrataRen.Framework.Context.Context.GetInstance().GetData(
					"game_context", 
					"game_data");
			}
		}
		
		static BrataRen.DataBinding.Core.Context uiContext
		{
			get
			{
				return ContextManager.Inst["ui"];
			}	
		}
		#endregion
		
		#region INTERFACE
		#region GET
		/// <summary>
		/// Returns 0 for an empty list because LINQ Average throws on an empty sequence.
		/// </summary>
		public static float GetAverageAttackDuration()
		{
			if(game.world.stage.attackDurations.Count == 0)
			{
				return 0;
			}
			return game.world.stage.attackDurations.Average();
		}
		
		/// <summary>
		/// Same empty guard as above, since Max also throws on an empty sequence.
		/// </summary>
		public static float GetMaxAttackDuration()
		{
			if(game.world.stage.attackDurations.Count == 0)
			{
				return 0;
			}
			
			return game.world.stage.attackDurations.Max();
		}
		
		public static float GetStageTimeElapsed()
		{
			return game.world.stage.duration;
		}
		
		public static int GetLastWavePlayed()
		{
			return game.world.stage.currentWaveIndex;
		}

		public static int GetStage()
		{
			return game.world.stage.level;
		}

		public static int GetStageIndex()
		{
			return game.world.stage.index;
		}
		
		public static int GetAttackCount()
		{
			return game.world.stage.attackCount;
		}
		
		public static int GetHitCount()
		{
			return game.world.stage.hitCount;
		}
		
		public static int GetFastForwardUsed()
		{
			return game.world.stage.fastForwardUsed;
		}
		
		public static int GetCancelAttackUsed()
		{
			return game.world.stage.cancelAttackUsed;
		}
		
		public static int GetGoldEarned()
		{
			return game.world.stage.goldEarned;
		}
		
		public static int GetDiamondEarned()
		{
			return game.world.stage.diamondEarned;
		}
		
		public static int GetXpEarned()
		{
			return game.world.stage.xpEarned;
		}
		
		public static int GetGoldSpend()
		{
			return game.world.stage.goldSpent;
		}
		
		public static int GetDamageTaken()
		{
			return game.world.stage.damageTaken;
		}
		
		public static int GetDamageDealt()
		{
			return game.world.stage.damageDealt;
		}

		public static int GetEnemyKilled()
		{
			return game.world.stage.enemiesKilled;
		}
		
		public static int GetInitialArmyDamage()
		{
			return game.world.stage.initialTotalUnitDamage;
		}
		
		public static int GetFinalArmyDamage()
		{
			return PlayerUtils.GetTotalArmyDamage();
		}
		
		public static int GetCommanderHealth()
		{
			return game.world.stage.commanderHealth;
		}
		
		/// <summary>
		/// These three getters return the stage's own dictionaries, so a caller that changes them
		/// alters the recorded statistics.
		/// </summary>
		public static Dictionary<string, int> GetUsedPowerUps()
		{
			return game.world.stage.powerUpCounts;
		}
		
		public static Dictionary<string, int> GetEnemyDamages()
		{
			return game.world.stage.enemyDamages;
		}
		
		public static Dictionary<string, HeroUsageData> GetUsedHeroes()
		{
			return game.world.stage.heroUsage;
		}

		public static int GetDeathWave()
		{
			return game.world.stage.deathWave;
		}

		/// <summary>
		/// Estimates gold still obtainable from the current wave onward. The stored sagamap string
		/// selects one of two rule sets. Within each, stages above NUMBER_OF_FIXED_STAGES use
		/// averaged estimates and the others read the fixed waves grid. The float total is rounded
		/// to an int at the end.
		/// </summary>
		public static int GetPossibleGold()
		{
			float possibleGold = 0;
			
			if(GameServices.GetDB().GetString("sagamap", string.Empty).Equals("test"))
			{
				if(game.world.stage.level > Constants.NUMBER_OF_FIXED_STAGES)
				{
					// For example, with waveCount 10 and currentWaveIndex 3, this gives 5 waves
					// left, and none in the last two waves.
					int wavesLeft = Mathf.Max(0, game.world.stage.waveCount - game.world.stage.currentWaveIndex - 2);
					// Average of the min and max standard counts, e.g. min 3 and max 5 give 4
					// enemies per wave.
					float enemyTypeWeight = (game.world.stage.enemyCounts["standard"].min + 
						game.world.stage.enemyCounts["standard"].max) * 0.5f;
					
					int standardReward = EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["standard"].currencyReward;
					int shieldedReward = EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["shielded"].currencyReward;
					int bossShieldedReward = EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["boss_shielded"].currencyReward;

					// Assumes a 3:1 mix of standard and shielded enemies plus one shielded boss;
					// with 5 waves left, weight 4 and rewards 2 and 6 this is 5 × 4 × (1.5 + 1.5)
					// = 60, plus the boss reward.
					possibleGold = (wavesLeft * enemyTypeWeight * ((0.75f * standardReward) + (0.25f * shieldedReward))) + bossShieldedReward;
				}
				else
				{
					// Each wave row holds six slots; codes 1 to 3 select an enemy type, and any
					// other code adds nothing.
					for (int w = game.world.stage.currentWaveIndex; w < game.world.stage.waves.GetLength(0); w++)
					{
						for (int i = 0; i < 6; i++)
						{
							switch (game.world.stage.waves[w, i])
							{
								case 1:
									possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["standard"]
										.currencyReward;
									break;
								case 2:
									possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["strong"]
										.currencyReward;
									break;
								// In this rule set code 3 pays the boss_strong reward, where the
								// other branch pays superstrong.
								case 3:
									possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["boss_strong"]
										.currencyReward;
									break;
							}
						}
					}
				}
			}
			else
			{
				if(game.world.stage.level > Constants.NUMBER_OF_FIXED_STAGES)
				{
					// Walks from the wave after the current one up to waveCount inclusive,
					// skipping only the wave at waveCount - 1.
					for (int w = game.world.stage.currentWaveIndex + 1; w <= game.world.stage.waveCount; w++)
					{
						if(game.world.stage.waveCount - 1 == w)
						{
							continue;
						}
						else if(game.world.stage.superStrongEnemySpawnWaves.Contains(w))
						{
							// Super-strong waves are checked before strong ones, so a wave listed
							// in both pays the super-strong reward times the average count; e.g.
							// reward 10 with counts 2 and 4 adds 30.
							possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["superstrong"].currencyReward * 
								((game.world.stage.enemyCounts["superstrong"].max + 
								game.world.stage.enemyCounts["superstrong"].min) * 0.5f);
						}
						else if(game.world.stage.strongEnemySpawnWaves.Contains(w))
						{
							possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["strong"].currencyReward * 
								((game.world.stage.enemyCounts["strong"].max + 
								game.world.stage.enemyCounts["strong"].min) * 0.5f);
						}
						else
						{
							// Any wave not listed as super-strong or strong is valued as a wave of
							// standard enemies.
							possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["standard"].currencyReward * 
								((game.world.stage.enemyCounts["standard"].max + 
								game.world.stage.enemyCounts["standard"].min) * 0.5f);
						}
					}
				}
				else
				{
					for (int w = game.world.stage.currentWaveIndex; w < game.world.stage.waves.GetLength(0); w++)
					{
						for (int i = 0; i < 6; i++)
						{
							switch (game.world.stage.waves[w, i])
							{
								case 1:
									possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["standard"]
										.currencyReward;
									break;
								case 2:
									possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["strong"]
										.currencyReward;
									break;
								case 3:
									possibleGold += EnemyFactory.GetEnemiesByTypeMap(EnemyDataType.Default)["superstrong"]
										.currencyReward;
									break;
							}
						}
					}
				}
			}

			return Mathf.RoundToInt(possibleGold);
		}

		public static bool IsChestDropped()
		{
			return game.world.stage.isChestDropped;
		}
		#endregion


		#region ADD_TO
		public static void AddAttackDuration(float duration)
		{
			game.world.stage.attackDurations.Add(duration);
		}
		
		public static void AddStageTimeElapsed(float deltaTime)
		{
			game.world.stage.duration += deltaTime;
		}
		
		public static void IncreaseAttackCount()
		{
			game.world.stage.attackCount++;
		}
		
		public static void IncreaseHitCount()
		{
			game.world.stage.hitCount++;
		}
		
		public static void IncreaseFastForwardUsed()
		{
			game.world.stage.fastForwardUsed++;
		}
		
		public static void IncreaseCancelAttackUsed()
		{
			game.world.stage.cancelAttackUsed++;
		}
		
		public static void AddGoldEarned(int amount)
		{
			game.world.stage.goldEarned += amount;
		}
		
		public static void AddDiamondEarned(int amount)
		{
			game.world.stage.diamondEarned += amount;
		}
		
		public static void AddXpEarned(int amount)
		{
			game.world.stage.xpEarned += amount;
		}
		
		public static void AddGoldSpend(int amount)
		{
			game.world.stage.goldSpent += amount;
		}
		
		public static void AddDamageTaken(int damage)
		{
			game.world.stage.damageTaken += damage;
		}
		
		public static void AddDamageDealt(int damage)
		{
			game.world.stage.damageDealt += damage;
		}
		
		public static void IncreaseEnemyKilled()
		{
			game.world.stage.enemiesKilled++;
		}

		public static void SetInitialArmyDamage(int damage)
		{
			game.world.stage.initialTotalUnitDamage = damage;
		}
		
		public static void SetCommanderHealth(int health)
		{
			game.world.stage.commanderHealth = health;
		}

		public static void SetDeathWave(int wave)
		{
			game.world.stage.deathWave = wave;
		}

		/// <summary>
		/// The first use of an id inserts 0, so the increment leaves it at 1.
		/// </summary>
		public static void UsePowerUp(string spellId)
		{
			if(!game.world.stage.powerUpCounts.ContainsKey(spellId))
			{
				game.world.stage.powerUpCounts.Add(spellId, 0);
			}
			
			game.world.stage.powerUpCounts[spellId]++;
		}
		
		/// <summary>
		/// The level is stored only when the hero is first seen; later calls with a different level
		/// do not change it, and each call counts one move.
		/// </summary>
		public static void UseHeroUnit(string heroId, int heroLevel)
		{
			if(!game.world.stage.heroUsage.ContainsKey(heroId))
			{
				game.world.stage.heroUsage.Add(heroId, new HeroUsageData(heroLevel));
			}
			
			game.world.stage.heroUsage[heroId].moves++;
		}
		
		
		public static void GiveDamageWithHeroUnit(string heroId, int heroLevel, int damage)
		{
			if(!game.world.stage.heroUsage.ContainsKey(heroId))
			{
				game.world.stage.heroUsage.Add(heroId, new HeroUsageData(heroLevel));
			}
			
			// Counts one hit and adds the damage to the hero's running total, creating the entry
			// first with the given level if needed.
			game.world.stage.heroUsage[heroId].hits++;
			game.world.stage.heroUsage[heroId].damage += damage;
		}
		
		/// <summary>
		/// Damage is keyed by the short id from GetAnalyticsIdOfEnemy, so all enemy ids missing
		/// from its switch share one fallback key.
		/// </summary>
		public static void GiveDamageWithEnemies(string enemyId, int damage)
		{
			enemyId = GetAnalyticsIdOfEnemy(enemyId);

			if(!game.world.stage.enemyDamages.ContainsKey(enemyId))
			{
				game.world.stage.enemyDamages.Add(enemyId, 0);
			}

			game.world.stage.enemyDamages[enemyId] += damage;
    }

    /// <summary>
    /// Maps enemy type ids to three-letter keys for the enemyDamages statistic; unlisted ids return
    /// string.Empty.
    /// </summary>
    static string GetAnalyticsIdOfEnemy(string enemyId)
    {
      switch (enemyId)
      {
        case "standard":
          return "std";
        case "shielded":
          return "shl";
        case "strong":
          return "str";
        case "fast":
          return "fst";
        case "regenerator":
          return "rgn";
        case "ghost":
          return "gst";
        case "ranged":
          return "arc";
        case "projectile":
          return "arw";
        default:
          return string.Empty;
      }
    }

    public static int GetChestWave()
		{
			return game.world.stage.chestWave;
		}
		
		/// <summary>
		/// Sets the flag and the chest together so IsChestDropped and the stored chest agree.
		/// </summary>
		public static void DropChest(int softCurrency, int hardCurrency, int earnedStage)
		{
			game.world.stage.isChestDropped = true;
			game.world.stage.chest = new ChestData { softCurrency = softCurrency, hardCurrency = hardCurrency, earnedStage = earnedStage };
		}
		
		/// <summary>
		/// Replaces the chest's soft currency rather than adding to it, using live enemy reward
		/// plus gold earned plus GetPossibleGold; hard currency and earned stage are copied over.
		/// Does nothing when no chest was dropped.
		/// </summary>
		public static void AddSoftCurrencyToChest(int liveEnemyReward)
		{
			if(IsChestDropped())
			{
				game.world.stage.chest = new ChestData 
				{ 
					softCurrency = liveEnemyReward + 
						GetGoldEarned() + GetPossibleGold(), 
					hardCurrency = game.world.stage.chest.Value.hardCurrency, 
					earnedStage = game.world.stage.chest.Value.earnedStage 
				};
			}
		}
		
		/// <summary>
		/// Passes true to GiveStageChest, and only when a chest was dropped.
		/// </summary>
		public static void RewardChest()
		{
			if(IsChestDropped())
			{
				PlayerUtils.GiveStageChest(game.world.stage.chest.Value, true);
			}
		}
		
		/// <summary>
		/// Passes false and has no dropped-chest check; chest.Value throws if the stage holds no
		/// chest.
		/// </summary>
		public static void RewardEventChest()
		{
			PlayerUtils.GiveStageChest(game.world.stage.chest.Value, false);
		}
		
		public static bool IsKeyDropped()
		{
			return game.world.stage.isKeyDropped;
		}

		/// <summary>
		/// Changes only the flag, leaving any stored chest as it is.
		/// </summary>
		public static void SetChestDropped(bool value)
		{
			game.world.stage.isChestDropped = value;
		}

		public static bool IsKeyAnimationFinished()
		{
			return game.world.stage.isKeyAnimationFinished;
		}
    
		public static void KeyAnimationFinished()
		{
			game.world.stage.isKeyAnimationFinished = true;
		}
		
		public static void GiveKey()
		{
			game.world.stage.isKeyDropped = true;
		}
				#endregion
		#region Powerups And Spells'stuff

        //Returns Spell Damage for Meteor
		public static int GetMeteorStrikeDamage()
        {
			// Damage is based on the current health of the strong and standard enemy types.
			int strongEnemyHealth = PlayerUtils.GetEnemyTypeHealth("strong");
			int standardEnemyHealth = PlayerUtils.GetEnemyTypeHealth("standard");

			// Half of strong health rounded up, raised to standard health if lower; e.g. strong 30
			// and standard 20 give 15, raised to 20.
			int damageForMeteor = Mathf.CeilToInt(strongEnemyHealth * 0.5f);

            if (damageForMeteor < standardEnemyHealth)
            {
				damageForMeteor = standardEnemyHealth;
            }

			return damageForMeteor;

        }

		//Returns Spell Damage for Lightning
		public static int GetLightningStrikeDamage()
		{
			int standardEnemyHealth = PlayerUtils.GetEnemyTypeHealth("standard");


			// A third of standard health rounded up, e.g. 10 gives 4, so three strikes finish a
			// standard enemy.
			return Mathf.CeilToInt(standardEnemyHealth / 3f);

		}

		/// <summary>
		/// True only while at least one lightning power-up remains; CanCastMeteorStrike applies the
		/// same test to meteors.
		/// </summary>
		public static bool CanCastLightningStrike()
        {
			if(game.world.stage.useableLightningPowerUp > 0)
            {
				return true;
            }

				return false;
        }
		public static bool CanCastMeteorStrike()
		{
			if (game.world.stage.useableMeteorPowerUp > 0)
			{
				return true;
			}

			return false;
		}

		public static int GetUseableLightningCount()
        {
			return game.world.stage.useableLightningPowerUp;
        }

		public static int GetUseableMeteorCount()
		{
			return game.world.stage.useableMeteorPowerUp;
		}

		/// <summary>
		/// Each reduce method decrements its count by one and logs the remaining value.
		/// </summary>
		public static void ReduceUseableLightning()
        {
			game.world.stage.useableLightningPowerUp--;
			Debug.Log("ReduceUseableLightning" + game.world.stage.useableLightningPowerUp);

		}
		public static void ReduceUseableMeteor()
		{
			game.world.stage.useableMeteorPowerUp--;
			Debug.Log("ReduceUseableMeteor" + game.world.stage.useableMeteorPowerUp);

		}

		#endregion

		/// <summary>
		/// Returns the total accumulated by AddRangedEnemyDamageToHappen.
		/// </summary>
		public static int UpcomingRangedEnemyDamage()
		{
			return _upcomingRangedEnemyDamage;
		}

		public static void AddRangedEnemyDamageToHappen(int damage)
		{
			_upcomingRangedEnemyDamage += damage;
		}
		#endregion
	}
}

/*
 * Turns enemy tables stored as JSON resources into per-stage enemy stats. Load parses one table
 * per difficulty and sorts each enemy's health modifiers by level. GetEnemiesByTypeMap builds a
 * static cache of every table, keyed by enemy type, on first use and serves later lookups from it.
 * CreateForStage starts from the default table's entry and takes its health from a per-stage
 * override, the stored difficulty or the plain formula. It then scales currency and experience by
 * stage. CreateStage and GetFixPerStep supply stage layouts and the per-stage health step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
    public static class EnemyFactory
    {
        static EnemyData[] enemies;
        static Dictionary<EnemyDataType, Dictionary<string, EnemyData>> enemiesByTypeBig;

        /// <summary>
        /// Difficulty stepping runs only when the stage has no health override. Currency and
        /// experience scaling run on every path, after health is settled.
        /// </summary>
        public static EnemyData CreateForStage(int stageLevel, string type )
        {
            EnemyData enemyData = GetEnemiesByTypeMap(EnemyDataType.Default)[type];
            // Override keys are the stage number as a string, so stage 7 looks up "7" and uses
            // that value as is, with no formula or stepping.
            if (enemyData.healthOverrides.ContainsKey(stageLevel.ToString()))
            {
                enemyData.health = enemyData.healthOverrides[stageLevel.ToString()];
            }
            else
            {
				
				// An empty difficulty takes the default branch. A missing updatestage reads as -1,
				// which gives stage 1 a step count of 2.
				string difficulty = GameServices.GetDB().GetString( "difficulty", string.Empty );
				int updateId = GameServices.GetDB().GetInt("updatestage", -1);

				int currentHealth = 0;
				int expectedHealth = 0;
				// Counts stages since the stored update stage: stage 15 with updatestage 10 gives
				// 5 steps, and stages before it give a negative count.
				int stageStep = stageLevel - updateId;
				switch (difficulty) {
				// Starts from the Normal table's health at this stage and moves toward the default
				// table's by GetFixPerStep per step, never passing it. For a standard enemy with
				// current 1000, expected 1200 and 5 steps, the result is min(1000 + 50, 1200) =
				// 1050.
				case "control":
				{
					EnemyData normalEnemyData = GetEnemiesByTypeMap(EnemyDataType.Normal)[type];
					currentHealth = CalcUtils.Calculate (normalEnemyData.health, normalEnemyData.healthModifiers, stageLevel);
					expectedHealth = CalcUtils.Calculate (enemyData.health, enemyData.healthModifiers, stageLevel);
					if (expectedHealth > currentHealth) {
						enemyData.health = Mathf.Min (currentHealth + GetFixPerStep(type) * stageStep, expectedHealth);
					} else {
						enemyData.health = Mathf.Max (currentHealth - GetFixPerStep(type) * stageStep, expectedHealth);
					}
					Debug.Log ("Current: " + currentHealth + ", expected: " + expectedHealth + ", step: " + stageStep + ", calculated: " + enemyData.health);
					break;
				}

				// Uses the same stepping as control, but starts from the Easy table's health at
				// this stage.
				case "easy":
				{
					EnemyData easyEnemyData = GetEnemiesByTypeMap(EnemyDataType.Easy)[type];
					currentHealth = CalcUtils.Calculate (easyEnemyData.health, easyEnemyData.healthModifiers, stageLevel);
					expectedHealth = CalcUtils.Calculate (enemyData.health, enemyData.healthModifiers, stageLevel);
					enemyData.health = Mathf.Max (currentHealth - GetFixPerStep(type) * stageStep, expectedHealth);
					if (expectedHealth > currentHealth) {
						enemyData.health = Mathf.Min (currentHealth + GetFixPerStep(type) * stageStep, expectedHealth);
					} else {
						enemyData.health = Mathf.Max (currentHealth - GetFixPerStep(type) * stageStep, expectedHealth);
					}
					Debug.Log ("Current: " + currentHealth + ", expected: " + expectedHealth + ", step: " + stageStep + ", calculated: " + enemyData.health);
					break;
				}

				// Uses the same stepping, starting from the Hard table's health.
				case "hard":
				{
					EnemyData hardEnemyData = GetEnemiesByTypeMap(EnemyDataType.Hard)[type];
					currentHealth = CalcUtils.Calculate (hardEnemyData.health, hardEnemyData.healthModifiers, stageLevel);
					expectedHealth = CalcUtils.Calculate (enemyData.health, enemyData.healthModifiers, stageLevel);
					enemyData.health = Mathf.Max (currentHealth - GetFixPerStep(type) * stageStep, expectedHealth);
					if (expectedHealth > currentHealth) {
						enemyData.health = Mathf.Min (currentHealth + GetFixPerStep(type) * stageStep, expectedHealth);
					} else {
						enemyData.health = Mathf.Max (currentHealth - GetFixPerStep(type) * stageStep, expectedHealth);
					}
					Debug.Log ("Current: " + currentHealth + ", expected: " + expectedHealth + ", step: " + stageStep + ", calculated: " + enemyData.health);
					break;
				}

				// Any other difficulty value uses the default table's formula directly.
				default:
					enemyData.health = CalcUtils.Calculate(enemyData.health, enemyData.healthModifiers, stageLevel);
					break;
				}

            }

            // Currency goes through the same CalcUtils formula as health, using the enemy's own
            // currency modifiers.
            enemyData.currencyReward = CalcUtils.Calculate(enemyData.currencyReward, enemyData.currencyModifiers, stageLevel);

            // Experience grows geometrically from stage 1: base 10 with multiplier 1.1 at stage 3
            // gives round(10 * 1.21) = 12.
            enemyData.xpReward = Mathf.RoundToInt(enemyData.xpReward * Mathf.Pow(enemyData.xpMultiplier, stageLevel - 1));
            return enemyData;
        }

        public static Dictionary<string, EnemyData> GetEnemiesByTypeMap(EnemyDataType enemyDataType)
        {
            

            // Builds the cache once, for Easy through Default in enum order.
            if (enemiesByTypeBig == null)
            {
                enemiesByTypeBig = new Dictionary<EnemyDataType, Dictionary<string, EnemyData>>();
                for (EnemyDataType edType = EnemyDataType.Easy; edType <= EnemyDataType.Default; edType++)
                {
                    if (!enemiesByTypeBig.ContainsKey(edType))
                    {
                        // ToDictionary throws if one table lists the same type twice.
                        enemiesByTypeBig.Add(edType, Load(edType).ToDictionary(e => e.type, e => e));
                    }
                }


            }
           



            // The indexer throws KeyNotFoundException for a difficulty the loop did not load, and
            // the caller's [type] lookup throws the same way for an unknown type.
            return enemiesByTypeBig[enemyDataType];
        }

        public static EnemyData[] Load(EnemyDataType enemyDataType)
        {
            TextAsset dataFile = null;
            switch(enemyDataType)
            {
                case EnemyDataType.Default:
                    dataFile = Resources.Load<TextAsset>("Data/enemies");
                    break;
                case EnemyDataType.Easy:
                    dataFile = Resources.Load<TextAsset>("Data/enemies-easy");
                    break;
                case EnemyDataType.Normal:
                    dataFile = Resources.Load<TextAsset>("Data/enemies-normal");
                    break;
                case EnemyDataType.Hard:
                    dataFile = Resources.Load<TextAsset>("Data/enemies-hard");
                    break;
                default:
                    dataFile = Resources.Load<TextAsset>("Data/enemies");
                    break;
            }
            EnemyData[] enemies = JsonConvert.DeserializeObject<EnemyData[]>(dataFile.text);

            foreach (EnemyData enemy in enemies)
            {
                // Sorting ascending by fromLevel hands CalcUtils the modifiers in level order,
                // whatever order the JSON lists them in.
                Array.Sort(enemy.healthModifiers, (x, y) => x.fromLevel.CompareTo(y.fromLevel));
            }
            return enemies;
        }

        // The stage layouts of Data/stages: the hand-made stages in order, then one layout for
        // every later stage.
        public static StageData CreateStage(int stageLevel)
        {
            // The stage file is re-read and parsed on every call.
            StageData[] stages = JsonConvert.DeserializeObject<StageData[]>(Resources.Load<TextAsset>("Data/stages").text);
            // Stages past the last entry reuse the last layout: with 5 entries, stage 8 gives
            // index 4. Stage 0 or below gives a negative index and throws.
            return stages[Mathf.Min(stageLevel, stages.Length) - 1];
        }

        /// <summary>
        /// Sets the health added or removed per stage step: 50 for superstrong and 10 for every
        /// other type.
        /// </summary>
        public static int GetFixPerStep(string enemyType)
        {
            switch (enemyType)
            {
                case "standard":
                    return 10;
                case "strong":
                    return 10;
                case "superstrong":
                    return 50;
                default:
                    return 10;
            }
        }
    }
}

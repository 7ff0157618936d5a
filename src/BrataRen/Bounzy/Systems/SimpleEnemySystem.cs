using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // When the enemies spawn, the stage's next wave comes in on the far row. The hand-made stages
    // list each wave's enemy per column (1 standard, 2 strong, 3 superstrong); later stages draw
    // how many come from the stage's counts, strong and superstrong on their listed waves (counted
    // from 1). From SHIELD_ENEMY_START_LEVEL on, an enemy that can carry a shield may get one.
    public class SimpleEnemySystem : IReactiveSystem, ISetPool
    {
        private static readonly string[] types = { "standard", "strong", "superstrong" };

        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            StageData stage = PlayerUtils.GetGame().world.stage;
            if (pool.gameStatus.value != GameStatus.ENEMIES_SPAWNING || stage.currentWaveIndex >= stage.waveCount)
            {
                return;
            }
            if (stage.level <= Constants.NUMBER_OF_FIXED_STAGES)
            {
                for (int x = 0; x < stage.waves.GetLength(1); x++)
                {
                    int code = stage.waves[stage.currentWaveIndex, x];
                    if (code >= 1 && code <= types.Length)
                    {
                        Spawn(stage, types[code - 1], x);
                    }
                }
                return;
            }
            int wave = stage.currentWaveIndex + 1;
            string type = System.Array.IndexOf(stage.superStrongEnemySpawnWaves, wave) >= 0 ? "superstrong"
                : System.Array.IndexOf(stage.strongEnemySpawnWaves, wave) >= 0 ? "strong" : "standard";
            // A superstrong enemy is two columns wide, so it stands on an even column.
            List<int> columns = new List<int>();
            for (int x = 0; x < pool.grid.size.width; x += type == "superstrong" ? 2 : 1)
            {
                columns.Add(x);
            }
            Util.Shuffle(columns);
            int count = Mathf.Min(Random.Range(stage.enemyCounts[type].min, stage.enemyCounts[type].max + 1), columns.Count);
            for (int i = 0; i < count; i++)
            {
                bool strong = type == "standard" && Random.Range(0f, 1f) < stage.strongSpawnChance;
                Spawn(stage, strong ? "strong" : type, columns[i]);
            }
        }

        // An enemy's bottom row is the far row, so a tall one starts partly above the grid.
        private void Spawn(StageData stage, string type, int column)
        {
            EnemyData data = EnemyFactory.CreateForStage(stage.level, type);
            Vector2 origin = new Vector2(column, 1 - data.size.height);
            Entity e = pool.CreateEntity().AddEnemy(data).AddNode(origin).AddPosition(GridUtils.GetPosition(origin, data.size));
            if (stage.level >= Constants.SHIELD_ENEMY_START_LEVEL && data.hasShield && Random.Range(0f, 1f) < data.shieldProbability)
            {
                e.IsShield(true);
            }
        }
    }
}

using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // Closes the spawning: a wave that came in counts as played (currentWaveIndex is the number of
    // waves spawned), and once the enemies have had SPAWN_TIME to appear the player's turn begins.
    public class EndSpawnSystem : IExecuteSystem, ISetPool
    {
        private const float SPAWN_TIME = 0.5f;

        private Pool pool;
        private bool spawning;
        private float time;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            if (pool.gameStatus.value != GameStatus.ENEMIES_SPAWNING)
            {
                spawning = false;
                return;
            }
            if (!spawning)
            {
                spawning = true;
                time = 0f;
                // SimpleEnemySystem has spawned this frame's wave when there was one left.
                WorldData world = PlayerUtils.GetGame().world;
                if (world.stage.currentWaveIndex < world.stage.waveCount)
                {
                    world.stage.currentWaveIndex++;
                    GameServices.GetAudioService().PlayEffect("enemyenter");
                }
            }
            time += Time.deltaTime;
            if (time >= SPAWN_TIME)
            {
                pool.ReplaceGameStatus(GameStatus.WAITING_INPUT);
                UiUtils.EnablePowerUpButtons();
            }
        }
    }
}

/*
 * Creates the starting entities once: game data at the origin, the commander with its wall health
 * taken from the stored game data, a status entity that starts in ENEMIES_SPAWNING with zero score
 * and last hit, and an empty 6 by 10 grid. It then enables the power-up buttons.
 */
using System.Collections.Generic;
using Entitas;
using BrataRen.Framework.Context;

namespace BrataRen.Bounzy
{
    public class InitializeGameSystem : IInitializeSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        // Init new entitas.
        public void Initialize()
        {
            GameData game = (GameData)Context.GetInstance().GetData("game_context", "game_data");

            pool.CreateEntity().AddGameData(UnityEngine.Vector3.zero);
            pool.CreateEntity().IsCommander(true).AddHealth(game.player.commander.wall.health, new List<Damage>()).AddHitWave(0);
            pool.CreateEntity().AddGameStatus(GameStatus.ENEMIES_SPAWNING).AddScore(0).AddLastHit(0);
            // The size (width 6, height 10) must match the node array's [x, y] dimensions.
            pool.CreateEntity().AddGrid(new Size(6, 10), new Entity[6, 10]);
            UiUtils.EnablePowerUpButtons();
        }
    }
}

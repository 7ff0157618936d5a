/*
 * Decides whether the power-up buttons are highlighted. It rechecks when the status becomes
 * WAITING_INPUT, or when any entity without a game status triggers, such as one that lost its
 * health component. It scans the grid for an occupied node whose bottom row index falls in the
 * last three rows. When one does, it may add a stage-dependent tutorial reminder. It then always
 * sends the result to the UI.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Entitas;
using BrataRen.Framework.Context;
using BrataRen.Framework.Menu;

namespace BrataRen.Bounzy
{
    public class HighlightPowerUpSystem : IMultiReactiveSystem, ISetPool
    {
        private Pool pool;
        private bool highlightPowerUps;

        public TriggerOnEvent[] triggers
        {
            get
            {
                return new[]
                {
                    GameMatcher.GameStatus.OnEntityAdded(),
                    GameMatcher.Health.OnEntityRemoved()
                };
            }
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            foreach (var e in entities)
            {
                // Entities that have a game status recheck only on WAITING_INPUT. Every other
                // triggering entity rechecks, so a batch of several can repeat the same scan.
                if (e.hasGameStatus && e.gameStatus.value.Equals(GameStatus.WAITING_INPUT))
                {
                    CheckBottomIndexY();
                }
                else if (!e.hasGameStatus)
                {
                    CheckBottomIndexY();
                }
            }
        }

        private void CheckBottomIndexY()
        {
            highlightPowerUps = false;
            GridComponent grid = this.pool.grid;
            // Rows are walked from the bottom up, but the flag only changes from false to true, so
            // the scan order does not change the result.
            for (int y = grid.size.height - 1; y >= 0; --y)
            {
                for (int x = 0; x < grid.size.width; ++x)
                {
                    Entity e = grid.nodes[x, y];
                    if (e != null)
                    {
                        if (highlightPowerUps == false)
                        {
                            // With height 10 the threshold is 9 - 3 = 6, so a bottom index of 7, 8
                            // or 9 sets the flag.
                            highlightPowerUps = ((GridUtils.GetBottomIndexY(e) > (grid.size.height - 1) - 3));
                        }
                    }
                }
            }

            if (highlightPowerUps)
            {
                // Stages 5 to 9 count only enemies near the bottom for the meteor reminder. Stage
                // 10 and up count every enemy for the lightning reminder. Earlier stages add no
                // reminder.
                if (StageUtils.GetStage() >= 5 && StageUtils.GetStage() < 10)
                {
                    Entity[] enemyList = pool.GetEntities(GameMatcher.Enemy).Where(e => (GridUtils.GetBottomIndexY(e) > (grid.size.height - 1) - 3)).ToArray();
                    if (enemyList.Length >= Constants.MIN_ENEMY_COUNT_FOR_METEOR_REMINDER)
                    {
                        TutorialController.context.AddTrigger("meteor_barrage_reminder");
                    }
                }else if (StageUtils.GetStage() >= 10)
                {
                    Entity[] enemyList = pool.GetEntities(GameMatcher.Enemy);
                    if (enemyList.Length >= Constants.MIN_ENEMY_COUNT_FOR_LIGHTNING_REMINDER)
                    {
                        TutorialController.context.AddTrigger("lightning_strike_reminder");
                    }
                }
            }

            // This runs even when nothing is found, so a false result removes the highlight.
            UiUtils.UpdatePowerUpHighlightStatus(highlightPowerUps);
        }
    }
}

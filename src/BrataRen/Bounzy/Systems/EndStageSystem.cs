using System.Collections.Generic;
using Entitas;
using BrataRen.Framework.Bridge;

namespace BrataRen.Bounzy
{
    // Ends the stage when the turn moves on: lost once the wall (the commander's health) is down,
    // won once every wave has spawned and no enemy is left. Losing the tutorial stage (stage 1)
    // offers to try it again instead. A dropped chest is the player's either way.
    public class EndStageSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            GameStatus status = pool.gameStatus.value;
            if (status == GameStatus.STAGE_ENDED || status == GameStatus.GAME_OVER)
            {
                return;
            }
            if (pool.GetGroup(GameMatcher.Commander).GetSingleEntity().health.value <= 0)
            {
                StageUtils.SetDeathWave(StageUtils.GetLastWavePlayed());
                EndStage();
                GameServices.GetAudioService().PlayEffect("levellost");
                if (StageUtils.GetStage() == 1)
                {
                    Main.GetInstance().FailTutorialLevel();
                }
                else
                {
                    Main.GetInstance().GameOver();
                }
            }
            else if (StageUtils.GetLastWavePlayed() >= PlayerUtils.GetGame().world.stage.waveCount && pool.GetGroup(GameMatcher.Enemy).count == 0)
            {
                EndStage();
                PlayerUtils.StageLevelUp();
                Main.GetInstance().CompleteStage();
            }
        }

        private void EndStage()
        {
            pool.ReplaceGameStatus(GameStatus.STAGE_ENDED);
            EventBridge.PublishEvent(GameEvent.END);
            StageUtils.RewardChest();
            PlayerUtils.EarnExperience(StageUtils.GetXpEarned());
        }
    }
}

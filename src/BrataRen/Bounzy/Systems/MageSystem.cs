using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Tells the mage (common pool) what the match does: it walks to the launcher when the stage
    // starts, casts while a power-up plays and idles while the game waits for the player. The
    // attack pose comes with the shot (AttackStartSystem), since that status lasts one frame.
    public class MageSystem : IInitializeSystem, IReactiveSystem, ISetPools
    {
        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

        private Pools pools;

        public void SetPools(Pools pools)
        {
            this.pools = pools;
        }

        public void Initialize()
        {
            pools.common.ReplaceMagePosition(Constants.MAGE_DEFAULT_POSITION, 1f);
            GameServices.GetAudioService().PlayEffect("magemoving");
        }

        public void Execute(List<Entity> entities)
        {
            if (pools.game.gameStatus.value == GameStatus.POWERUP)
            {
                pools.common.CreateEntity().AddMageAnimation("attack");
            }
            else if (pools.game.gameStatus.value == GameStatus.WAITING_INPUT)
            {
                pools.common.CreateEntity().AddMageAnimation("idle");
            }
        }
    }
}

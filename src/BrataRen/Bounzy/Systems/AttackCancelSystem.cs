using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // A release that aims no higher than the line where units come into play, or that comes when
    // the game no longer waits for a shot, shoots nothing: the aim and the line go.
    public class AttackCancelSystem : IReactiveSystem, ISetPools
    {
        public TriggerOnEvent trigger { get { return InputMatcher.FingerUp.OnEntityAdded(); } }

        private Pools pools;

        public void SetPools(Pools pools)
        {
            this.pools = pools;
        }

        public void Execute(List<Entity> entities)
        {
            Pool game = pools.game;
            if (game.hasAim && (game.gameStatus.value != GameStatus.WAITING_INPUT || game.aim.value.y <= Constants.ACTIVATE_UNIT_THRESHOLD_Y))
            {
                HideAim(game);
            }
        }

        public static void HideAim(Pool game)
        {
            game.RemoveAim();
            foreach (Entity e in game.GetGroup(GameMatcher.AttackLine).GetEntities())
            {
                e.attackLine.controller.Toggle(false);
            }
        }
    }
}

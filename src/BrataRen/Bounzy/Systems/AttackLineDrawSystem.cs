using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // While the game waits for a shot, the finger on the screen aims: the aim goes to the finger's
    // point and the attack line runs there from the mage. Only the first line is drawn; more lines
    // (ATTACK_LINE_COUNT) stay hidden.
    public class AttackLineDrawSystem : IReactiveSystem, ISetPools
    {
        public TriggerOnEvent trigger { get { return InputMatcher.FingerSet.OnEntityAdded(); } }

        private Pools pools;

        public void SetPools(Pools pools)
        {
            this.pools = pools;
        }

        public void Execute(List<Entity> entities)
        {
            if (pools.game.gameStatus.value != GameStatus.WAITING_INPUT)
            {
                return;
            }
            Vector3 start = pools.common.magePosition.position;
            Vector3 end = entities[entities.Count - 1].fingerSet.position;
            start.z = end.z = Constants.ATTACK_LINE_Z;
            pools.game.ReplaceAim(end);
            AttackLineController line = pools.game.GetGroup(GameMatcher.AttackLine).GetEntities()[0].attackLine.controller;
            line.Toggle(true);
            line.Draw(start, end, Constants.ATTACK_LINE_DIFF);
        }
    }
}

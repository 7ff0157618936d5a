/*
 * Gives a game-pool entity the AttackLineController it holds.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class AttackLineComponent : IComponent
    {
        public AttackLineController controller;
    }
}

/*
 * An integer damage value held by a game-pool entity.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class DamageComponent : IComponent
    {
        public int value;
    }
}

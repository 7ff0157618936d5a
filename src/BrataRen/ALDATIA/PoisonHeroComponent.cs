/*
 * An integer damage value carried by an entity of the game pool.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class PoisonHeroComponent : IComponent
    {
        public int damage;
    }
}

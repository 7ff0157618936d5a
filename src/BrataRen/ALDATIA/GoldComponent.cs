/*
 * An integer value kept in the Meta pool rather than the game pool.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Meta]
    public class GoldComponent : IComponent
    {
        public int value;
    }
}

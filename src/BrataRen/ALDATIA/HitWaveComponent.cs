/*
 * An integer value held by an entity of the game pool.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class HitWaveComponent : IComponent
    {
        public int value;
    }
}

/*
 * An integer value carried by an entity of the game pool.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class ScoreComponent : IComponent
    {
        public int value;
    }
}

/*
 * Holds an on/off state for an entity of the game pool.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class GhostComponent : IComponent
    {
        public bool isActive;
    }
}

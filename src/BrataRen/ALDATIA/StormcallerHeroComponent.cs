/*
 * A flag component with no data, set on entities of the game pool.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class StormcallerHeroComponent : IComponent
    {
    }
}

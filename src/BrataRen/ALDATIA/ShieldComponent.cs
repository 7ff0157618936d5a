/*
 * A flag component with no data, for game-pool entities.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class ShieldComponent : IComponent
    {
    }
}

/*
 * A flag component with no data, held by game-pool entities.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class CommanderComponent : IComponent
    {
    }
}

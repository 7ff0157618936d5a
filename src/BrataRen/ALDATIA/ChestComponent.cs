using Entitas;

namespace BrataRen.Bounzy
{
    // Marks the enemy that carries the stage's chest.
    [Game]
    public class ChestComponent : IComponent
    {
    }
}

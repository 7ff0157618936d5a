/*
 * A single flag. AttackFastForwardSystem.FastForward sets it, and it is cleared when an attack
 * ends automatically.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    public class EnableFastForwardComponent : IComponent
    {
    }
}

/*
 * Holds the single pool-wide attack timer, in seconds, that counts down.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    public class LastHitComponent : IComponent
    {
        public float time;
    }
}

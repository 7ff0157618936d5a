/*
 * Carries UnitData. Units with views are fast-forwarded and brought down.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class UnitComponent : IComponent
    {
        public UnitData data;
    }
}

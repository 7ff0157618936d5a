/*
 * Marks the one game entity that holds the current backside hero unit.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    public class BacksideHeroUnit : IComponent
    {
        public HeroUnitData value;
    }
}

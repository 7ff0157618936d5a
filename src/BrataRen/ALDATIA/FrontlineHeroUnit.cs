/*
 * Marks the one game entity that holds the current frontline hero unit.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    public class FrontlineHeroUnit : IComponent
    {
        public HeroUnitData value;
    }
}

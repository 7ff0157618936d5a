/*
 * Attaches hero unit data to any number of game entities.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class HeroUnitComponent : IComponent
    {
        public HeroUnitData data;
    }
}

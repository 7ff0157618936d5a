using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class HealthComponent : IComponent
    {
        public int value;
        public List<Damage> damages;

        // Hits land here from collisions and spells; the damages list keeps them for the health system to show.
        public void ApplyDamage(Damage damage)
        {
            value -= damage.value;
            damages.Add(damage);
        }
    }
}

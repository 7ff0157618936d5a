using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // The Juggernaut crushes through enemies: each enemy it enters takes its damage once, and again
    // only after the Juggernaut has left it.
    public class JuggernautDamageSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;
        private HashSet<Entity> touched = new HashSet<Entity>();

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            touched = NinjaDamageSystem.PassThrough(pool, HeroType.Juggernaut, touched, "juggernaut_hit", "JuggernautDestroy");
        }
    }
}

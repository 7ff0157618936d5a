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
            HashSet<Entity> inside = new HashSet<Entity>();
            foreach (Entity hero in pool.GetGroup(Matcher.AllOf(GameMatcher.HeroUnit, GameMatcher.View, GameMatcher.Damage)).GetEntities())
            {
                if (hero.heroUnit.data.heroType != HeroType.Juggernaut)
                {
                    continue;
                }
                foreach (Entity enemy in pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Health, GameMatcher.View)).GetEntities())
                {
                    if (NinjaDamageSystem.Overlaps(hero, enemy) && inside.Add(enemy) && !touched.Contains(enemy))
                    {
                        NinjaDamageSystem.Hit(hero, enemy, "juggernaut_hit", "JuggernautDestroy");
                    }
                }
            }
            touched = inside;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // The Ninja cuts through enemies: each enemy it enters takes its damage once, and again only
    // after the Ninja has left it.
    public class NinjaDamageSystem : IInitializeSystem, IExecuteSystem, ISetPool
    {
        private Pool pool;
        private HashSet<Entity> touched = new HashSet<Entity>();

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        // The layer matrix lets the heroes of the HeroUnit layer (Ninja, Juggernaut) pass through
        // enemies and the army's balls, while they bounce off the walls like any ball.
        public void Initialize()
        {
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("HeroUnit"), LayerMask.NameToLayer("EnemySoft"));
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("HeroUnit"), LayerMask.NameToLayer("Unit"));
        }

        public void Execute()
        {
            touched = PassThrough(pool, HeroType.Ninja, touched, "ninja_hit", "NinjaDamage");
        }

        // Hits each enemy that a hero of the type has entered and was not inside last frame; returns
        // the enemies it is inside now.
        public static HashSet<Entity> PassThrough(Pool pool, HeroType type, HashSet<Entity> touched, string sound, string particleKey)
        {
            HashSet<Entity> inside = new HashSet<Entity>();
            foreach (Entity hero in pool.GetGroup(Matcher.AllOf(GameMatcher.HeroUnit, GameMatcher.View, GameMatcher.Damage)).GetEntities())
            {
                if (hero.heroUnit.data.heroType != type)
                {
                    continue;
                }
                foreach (Entity enemy in pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Health, GameMatcher.View)).GetEntities())
                {
                    if (Overlaps(hero, enemy) && inside.Add(enemy) && !touched.Contains(enemy))
                    {
                        Hit(hero, enemy, sound, particleKey);
                    }
                }
            }
            return inside;
        }

        // Cells are 2 units wide, so an enemy of size w x h reaches w and h units from its centre;
        // the hero counts as a ball of radius 0.5.
        static bool Overlaps(Entity hero, Entity enemy)
        {
            Vector3 d = hero.view.controller.position - enemy.view.controller.position;
            Size size = enemy.enemy.data.size;
            return Mathf.Abs(d.x) < size.width + 0.5f && Mathf.Abs(d.y) < size.height + 0.5f;
        }

        static void Hit(Entity hero, Entity enemy, string sound, string particleKey)
        {
            enemy.health.ApplyDamage(new Damage(hero.damage.value));
            StageUtils.GiveDamageWithHeroUnit(hero.heroUnit.data.id, hero.heroUnit.data.level, hero.damage.value);
            GameEvents.RaiseHitEnemyEvent();
            GameServices.GetAudioService().PlayEffect(sound);
            GameObject particle = ObjectPool.GetInstance().GetObject(particleKey);
            particle.transform.position = enemy.view.controller.position;
            particle.SetActive(true);
            Util.DelayedCall(particle.GetComponent<ParticleSystem>().main.duration, () => ObjectPool.GetInstance().ReturnObject(particle));
        }
    }
}

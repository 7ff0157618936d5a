/*
 * Turns each enemy marked by the stormcaller hero into the start of a chain. The mark is removed,
 * the enemy flashes, and then up to STORMCALLER_HIT_SIZE more enemies are picked one at a time,
 * each a random unvisited grid neighbour of the last one picked. Each link draws a bolt between
 * two enemies and, if the later one has health, deals the hero's damage times a multiplier. The
 * multiplier is multiplied again after every link. Pooled particles are returned by delayed calls
 * half a second later, which also clear the chain lists.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Entitas;
using BrataRen.Framework.Context;
using BrataRen.Framework.SceneAttach;
using BrataRen.Framework.Bridge;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
namespace BrataRen.Bounzy
{
    public class StormcallerHeroSystem : IExecuteSystem, ISetPool, IInitializeSystem
    {
        private Pool pool;
        /// <summary>
        /// Holds every pooled bolt, flash and travelling effect shown; ReturnParticles empties it.
        /// </summary>
        public List<GameObject> particles;

        /// <summary>
        /// Scratch list of the unvisited neighbours for a single pick.
        /// </summary>
        private List<Entity> TempNeighbours;
        /// <summary>
        /// The current chain in order, which also serves as the visited set so an enemy is never
        /// picked twice in one chain.
        /// </summary>
        private List<Entity> HitList;

        private HeroUnitData heroUnit;

        /// <summary>
        /// The lists must exist before Execute or any delayed ReturnParticles runs.
        /// </summary>
        public void Initialize()
        {
            particles = new List<GameObject>();
            TempNeighbours = new List<Entity>();
            HitList = new List<Entity>();
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
            // The hero unit's damage, id and level are fetched once, when the pool is set.
            this.heroUnit = HeroUnitUtils.GetHeroUnitOfType(HeroType.Stormcaller);
        }

        public void Execute()
        {
            Entity[] entities = pool.GetGroup(GameMatcher.StormcallerHero).GetEntities();
            TempNeighbours.Clear();
            HitList.Clear();

            // Each chain starts again from half the hero's damage and from its own struck enemy.
            float multiplier = Constants.STORMCALLER_HIT_MULTIPLIER;

            //From hit enemy to consecutive neighbors
            foreach (Entity entity in entities)
            {
                // Each chain starts from its own first enemy and the base multiplier.
                multiplier = Constants.STORMCALLER_HIT_MULTIPLIER;
                HitList.Clear();
                HitList.Add(entity);
                PerformStormcallerDamageAnimation(entity);
                GameServices.GetAudioService().PlayEffect("stormcaller_hit");
                // Clearing the mark keeps this enemy from starting another chain on a later frame.
                // The array taken above still includes it for this frame.
                entity.IsStormcallerHero(false);

                //Find number of neighbors the consecutive hits will hit
                for (int i = 0; i < Constants.STORMCALLER_HIT_SIZE; ++i)
                {
                    // Each pick extends from the most recently added enemy, and the chain stops
                    // early at the first dead end.
                    Entity neighbor = GetRandomNeighbour(HitList[HitList.Count-1]);   
                    if (neighbor != null)
                    {
                        HitList.Add(neighbor);
                    }else
                    {
                        break;
                    }
                }

                //Animate Hits
                for (int i = 1; i < HitList.Count;++i)
                {
                    // Link i damages HitList[i] using the multiplier before it is scaled again.
                    // The first enemy is not damaged here. With a multiplier of 0.5 and damage 10,
                    // the links deal 5, then ceil(2.5) = 3, then ceil(1.25) = 2.
                    AnimateStormcaller(HitList[i-1], HitList[i], multiplier);
                    multiplier *= Constants.STORMCALLER_HIT_MULTIPLIER;    //divide damage by half
                }
            }
        }

        //Return a random neighbor
        private Entity GetRandomNeighbour(Entity enemy)
        {
            // Neighbours within range 1 of the enemy's grid node.
            Entity[] neighbors = GridUtils.GetNeighbors(this.pool, enemy.node.origin, 1);

            //Remove neighbors already connected
            TempNeighbours.Clear();
            foreach (Entity neighbor in neighbors)
            {
                if (HitList.IndexOf(neighbor) < 0)
                {
                    TempNeighbours.Add(neighbor);
                }
            }

            if (TempNeighbours.Count > 0)
            {
                // The integer Range excludes the upper bound, so every remaining neighbour is a
                // valid index.
                int random = UnityEngine.Random.Range(0, TempNeighbours.Count);
                return TempNeighbours[random];
            }else
            {
                // A dead end schedules its own particle return for 0.5 s later.
                LeanTween.delayedCall(0.5f, ReturnParticles);
                return null;
            }
        }

        /// <summary>
        /// Draws a pooled bolt between the two enemies: it is centred at the midpoint and its
        /// length is distance / 8.5, with width at 140% of that. For example, a distance of 8.5
        /// gives scale (1.4, 1, 1).
        /// </summary>
        private void AnimateStormcaller(Entity enemy1, Entity enemy2, float multiplier)
        {
            GameObject particle = ObjectPool.GetInstance().GetObject("lightning3");
            //Get position of both enemies
            Vector3 pos1 = enemy1.view.controller.position;
            Vector3 pos2 = enemy2.view.controller.position;

            particles.Add(particle);

            //Set middle position and rotate the graphic
            particle.transform.position = (pos1 + pos2) / 2;
            Vector3 rangeScale = Vector3.one / 8.5f * Vector3.Magnitude(pos1 - pos2); //hardcoded values based on sprite
            particle.transform.localScale = new Vector3(rangeScale.x * 7 / 5, rangeScale.y, rangeScale.z);

            particle.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(pos2.y - pos1.y, pos2.x - pos1.x) * 180 / Mathf.PI - 90);
            particle.SetActive(true);


            if (enemy2.hasHealth)
            {
                // Rounding up means any positive product deals at least 1 damage, and the same
                // rounded amount is reported to StageUtils.
                enemy2.health.ApplyDamage(new Damage(Mathf.CeilToInt(this.heroUnit.Damage*multiplier)));
                StageUtils.GiveDamageWithHeroUnit(heroUnit.id, heroUnit.level, Mathf.CeilToInt(this.heroUnit.Damage*multiplier));
                StartStormcallerAnimation(enemy1, enemy2);
                PerformStormcallerDamageAnimation(enemy2);
                GameEvents.RaiseHitEnemyEvent();
            }

            // Each link schedules a return, and the first one to fire returns every particle
            // recorded so far.
            LeanTween.delayedCall(0.5f, ReturnParticles);
        }

        /// <summary>
        /// Shows a flash at the enemy, 2.8x for superstrong enemies and 1.4x for others, and plays
        /// the enemy view's damage animation.
        /// </summary>
        private void PerformStormcallerDamageAnimation(Entity enemy)
        {
            GameObject particle = ObjectPool.GetInstance().GetObject("lightning4");
            particle.transform.position = enemy.view.controller.position;

            if (enemy.enemy.data.type.Equals("superstrong"))
            {
                particle.transform.localScale = Vector3.one * 2*1.4f;
            }
            else
            {
                particle.transform.localScale = Vector3.one * 1*1.4f;
            }

            particle.gameObject.SetActive(true);
            EnemyViewController controller = enemy.view.controller.gameObject.GetComponent<EnemyViewController>();
            controller.AnimateDamage();

            particles.Add(particle);
        }

        private void StartStormcallerAnimation(Entity enemy1, Entity enemy2)
        {
            GameObject particle = ObjectPool.GetInstance().GetObject("lightning1");
            Vector3 pos = enemy1.view.controller.position;
            particle.transform.position = pos;
            // The travelling effect takes 0.4 s, which finishes before the 0.5 s return.
            LeanTween.move(particle, enemy2.view.controller.position, 0.4f);

            particles.Add(particle);
            particle.gameObject.SetActive(true);
        }

        /// <summary>
        /// Clears the chain lists and returns every recorded particle. Several scheduled calls can
        /// run, and the later ones find whatever has been added since.
        /// </summary>
        private void ReturnParticles()
        {
            TempNeighbours.Clear();
            HitList.Clear();

            foreach (GameObject particle in particles)
            {
                ObjectPool.GetInstance().ReturnObject(particle);
            }
            particles.Clear();
        }
    }
}

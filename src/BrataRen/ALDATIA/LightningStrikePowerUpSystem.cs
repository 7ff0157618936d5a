/*
 * Runs the lightning strike power-up as a sequence counted in frames. When a request marker
 * appears, the marker is destroyed, the status becomes POWERUP, the enemies are shuffled, and the
 * sequence length is set from the enemy count. Every tickBtwLightnigns ticks a bolt is drawn from
 * the hero to the next enemy, the previous enemy flashes, and the one before that takes damage, so
 * each enemy is drawn, then flashed, then damaged. Ten ticks before the end the hero's Attack flag
 * is cleared. At the end the status returns to WAITING_INPUT, the pooled particles go back and the
 * buttons are re-enabled.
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
    public class LightningStrikePowerUpSystem : IExecuteSystem, ISetPool, IInitializeSystem, ITearDownSystem
    {
        private Pool pool;
        private int tick;
        /// <summary>
        /// This value is recomputed on every activation, so the initial 85 is replaced before it is
        /// read.
        /// </summary>
        private int tickForAnimation = 85; //Represents how long the animation will be 
        /// <summary>
        /// This value is used both as the gap between strikes and as the divisor that maps ticks to
        /// enemy indexes.
        /// </summary>
        public int tickBtwLightnigns = 3; //Delay between each lightning per enemy (draws each separately)

        private GameData game;
        private Animator heroAnim;
        private GameObject lightning1;
        private GameObject lightning2;
        private bool isAnimating;

        /// <summary>
        /// Holds every pooled object shown during a sequence; ReturnParticles empties it at the
        /// end.
        /// </summary>
        public List<GameObject> particles;
        /// <summary>
        /// A shuffled copy of the enemies, taken once at activation and walked by index.
        /// </summary>
        public List<Entity> enemyList;

        /// <summary>
        /// Holds the same bolts and flashes as particles. Game end uses this list to return them
        /// early.
        /// </summary>
        private List<GameObject> lightnings;
        private List<LTDescr> tweens;
        private bool cancelDelayedCalls = false;
        private LTDescr Tweens { set { tweens.Add(value); } }


        /// <summary>
        /// This must run before Execute, because the strike methods need the particle list, the
        /// game data (for the hero position) and the Animator found on the object tagged Hero.
        /// </summary>
        public void Initialize()
        {
            particles = new List<GameObject>();
            
            game = (GameData)Context.GetInstance().GetData("game_context", "game_data");
            heroAnim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();

            EventBridge.AddListener(GameEvent.END, OnEndGame);
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            // While idle, the system polls for markers. While animating, new markers stay in the
            // pool until the current sequence ends.
            if (!this.isAnimating)
            {
                Entity[] entities = this.pool.GetGroup(GameMatcher.LightningStrikePowerUp).GetEntities();
                if (entities.Length > 0)
                {
                    // The lists are rebuilt only when a request exists. particles is not
                    // recreated, because ReturnParticles already empties it.
                    tweens = new List<LTDescr>();
                    lightnings = new List<GameObject>();
                    cancelDelayedCalls = false;
                }
                // Several markers in one frame are all destroyed, but each pass recomputes the
                // same order and length, so they produce one sequence (with one sound per marker).
                foreach (Entity e in entities)
                {
                    this.pool.ReplaceGameStatus(GameStatus.POWERUP);
                    this.isAnimating = true;
                    this.pool.DestroyEntity(e);
                    enemyList = new List<Entity>(this.pool.GetGroup(GameMatcher.Enemy).GetEntities());
                    Util.Shuffle(enemyList);
                    // Example with 4 enemies and a gap of 3: the length is 5 + 12 + 20 = 37. Bolts
                    // land on ticks 6 to 15, the last damage on tick 21, the Attack flag clears at
                    // 27 and the sequence ends at 37. With no enemies the sequence lasts 25 ticks.
                    tickForAnimation = 5 + tickBtwLightnigns * enemyList.Count +
                        20;//20 after last enemy, 10 before disappearing image

                    GameServices.GetAudioService().PlayEffect("lightningstrike");
                }
            }
            else
            {
                this.tick++;
                // The tick resets to 0 before the strike block below runs, so that block is
                // skipped because 0 < 5. The status is replaced only if a status entity still
                // exists.
                if (this.tick == this.tickForAnimation)
                {
                    if (pool.hasGameStatus)
                    {
                        this.pool.ReplaceGameStatus(GameStatus.WAITING_INPUT);
                    }
                    this.tick = 0;
                    this.isAnimating = false;
                    ReturnParticles();
                    UiUtils.EnablePowerUpButtons();
                }
                else if (this.tick == this.tickForAnimation-10)
                {
                    FinishLightningStrikeAnimation();
                }

                if(this.tick >= 5)
                {
                    // With a gap of 3, ticks 6, 9 and 12 give index 0, 1 and 2. A tick that is not
                    // a multiple of the gap does nothing.
                    int index = (tick - 5) / tickBtwLightnigns; //integer division
                    if (index < enemyList.Count && tick % tickBtwLightnigns == 0)
                    {
                        AnimateBigLightningStrike(enemyList[index]);
                    } 

                    // One step behind the bolt, so the list is walked until index Count.
                    if (index < enemyList.Count+1 && tick % tickBtwLightnigns == 0 && index >= 1)
                    {
                        PerformLightningStrikeDamageAnimation(enemyList[index-1]);
                    }

                    // Two steps behind the bolt, so damage lands two gaps after that enemy's bolt
                    // and the walk runs to index Count + 1.
                    if (index < enemyList.Count + 2 && tick % tickBtwLightnigns == 0 && index >= 2)
                    {
                        PerformLightningStrike(enemyList[index - 2]);
                    }
                }
            }
        }

        /// <summary>
        /// Stretches a pooled bolt sprite from a point near the hero's hands to the enemy. It is
        /// centred at the midpoint, its length is scaled by distance / 8.5 and its width is 70% of
        /// that. For example, a distance of 17 gives scale (1.4, 2, 2).
        /// </summary>
        private void AnimateBigLightningStrike(Entity enemy)
        {
            GameObject particle = ObjectPool.GetInstance().GetObject("lightning3");
            //Get position of both hands of the hero
            Vector3 heroPos = new Vector3(game.player.commander.position.x-0.6f, 
                game.player.commander.position.y + 1.7f, 
                15f);
            Vector3 enemyPos = enemy.view.controller.position;

            particles.Add(particle);

            //Set middle position and rotate the graphic
            particle.transform.position = (heroPos + enemyPos) / 2;
            Vector3 rangeScale = Vector3.one / 8.5f * Vector3.Magnitude(heroPos - enemy.view.controller.position); //hardcoded values based on sprite
            particle.transform.localScale = new Vector3(rangeScale.x *7/10, rangeScale.y, rangeScale.z);

            // Atan2 measures the angle from +x. Subtracting 90 degrees turns the sprite's up axis
            // toward the enemy.
            particle.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(enemyPos.y - heroPos.y, enemyPos.x - heroPos.x) * 180 / Mathf.PI - 90);
            particle.SetActive(true);

            // The bolt goes into both lists: particles for the normal return and lightnings for
            // the early return at game end.
            lightnings.Add(particle);
        }

        /// <summary>
        /// Shows a flash at the enemy, 2.8x for superstrong enemies and 1.4x for others, and plays
        /// the enemy view's damage animation.
        /// </summary>
        private void PerformLightningStrikeDamageAnimation(Entity enemy)
        {
            GameObject particle = ObjectPool.GetInstance().GetObject("lightning4");
            particle.transform.position = enemy.view.controller.position;

            if (enemy.enemy.data.type.Equals("superstrong"))
            {
                particle.transform.localScale = Vector3.one * 2 * 1.4f;
            }
            else
            {
                particle.transform.localScale = Vector3.one * 1 * 1.4f;
            }

            particle.gameObject.SetActive(true);
            EnemyViewController controller = enemy.view.controller.gameObject.GetComponent<EnemyViewController>();
            controller.AnimateDamage();

            particles.Add(particle);
            lightnings.Add(particle);
        }

        private void PerformLightningStrike(Entity enemy)
        {
            // The damage amount comes from StageUtils.
            enemy.health.ApplyDamage(new Damage(StageUtils.GetLightningStrikeDamage()));
        }

        private void PerformBigLightningStrike()
        {
            Entity[] entities = this.pool.GetGroup(GameMatcher.Enemy).GetEntities();
            if (entities.Length > 0)
            {
                foreach (Entity entity in entities)
                {
                    AnimateBigLightningStrike(entity);
                }
            }
        }

        private void FinishLightningStrikeAnimation()
        {
            heroAnim.SetBool("Attack", false);
        }

        /// <summary>
        /// Returns every recorded bolt and flash to the pool and empties the list. lightnings keeps
        /// its entries until the next activation rebuilds it.
        /// </summary>
        private void ReturnParticles()
        {
            foreach (GameObject particle in particles)
            {
                ObjectPool.GetInstance().ReturnObject(particle);
            }
            particles.Clear();
        }

        /// <summary>
        /// Cancels tweens on each bolt and flash, returns them to the pool, then clears both lists
        /// so ReturnParticles does not return them a second time. Before the first activation
        /// lightnings is null and nothing happens.
        /// </summary>
        public void OnEndGame(string eventType, Dictionary<string, object> data)
        {
            cancelDelayedCalls = true;
            if (lightnings != null)
            {
                for (int i = 0; i < lightnings.Count; ++i)
                {
                    LeanTween.cancel(lightnings[i]);      //Cancel moving lifetime of lightnings if they were moving
                    ObjectPool.GetInstance().ReturnObject(lightnings[i]);
                }
                lightnings.Clear();
                particles.Clear();
            }
        }

        public void TearDown()
        {
            // Removes the listener added in Initialize.
            EventBridge.RemoveListener(GameEvent.END, OnEndGame);
        }
    }
}

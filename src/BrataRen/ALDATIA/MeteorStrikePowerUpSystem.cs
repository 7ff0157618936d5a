/*
 * Runs the meteor strike power-up. A request marker is destroyed and the status becomes POWERUP.
 * On tick 5, six meteors spawn, one per grid column, and each falls after a random delay of up to
 * one second. It falls toward the column's first enemy that has a view, or toward height 15 in
 * that column when there is none. A landing meteor damages and flashes its target and adds to a
 * landing counter. The attack ends only after both the 100-tick timer has run out and all six
 * meteors have landed, whichever is later. Two frames after that the status returns to
 * WAITING_INPUT, the buttons are re-enabled and the particles are pooled. Game end cancels the
 * stored tweens and destroys the meteors.
 */
using System.Collections;
using System.Collections.Generic;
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
    public class MeteorStrikePowerUpSystem : IExecuteSystem, ISetPool, IInitializeSystem, ITearDownSystem
    {
        private Pool pool;
        private int tick;
        /// <summary>
        /// This is the fixed length of the timer half of the ending condition. A value of zero
        /// would never equal the tick after it increments.
        /// </summary>
        private int tickForAnimation = 100; //Represents how long the animation will be - make it non-zero

        private GameData game;
        private Animator heroAnim;
        private bool isAnimating;

        /// <summary>
        /// Loaded from Resources in Initialize. Meteors are instantiated from it and are not
        /// pooled.
        /// </summary>
        public GameObject meteorPrefab;
        public List<GameObject> particles;
        /// <summary>
        /// Every meteor spawned in the current activation, so game end can destroy them.
        /// </summary>
        private List<GameObject> meteors;

        /// <summary>
        /// Delayed calls and move tweens of the current activation, which game end cancels by id.
        /// </summary>
        private List<LTDescr> tweens;
        /// <summary>
        /// Delayed throw callbacks check this flag and skip throwing once game end has set it.
        /// </summary>
        private bool cancelDelayedCalls = false;
        private LTDescr Tweens { set { tweens.Add(value); } }

        /// <summary>
        /// Counts landings in the current activation. Six landings set isAnimationEnded.
        /// </summary>
        private int endedAttackCount = 0;
        private bool isAnimationEnded = false; 
        float time = 0; 

        /// <summary>
        /// This must run before Execute. It loads the meteor prefab, the game data used for start
        /// heights and the Animator on the object tagged Hero.
        /// </summary>
        public void Initialize()
        {
            particles = new List<GameObject>();

            game = (GameData)Context.GetInstance().GetData("game_context", "game_data");
            heroAnim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();

            EventBridge.AddListener(GameEvent.END, OnEndGame);

            meteorPrefab = Resources.Load<GameObject>("Prefab/Particles/Meteor3");
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            // While idle, the system polls for markers; while animating, new markers wait in the
            // pool.
            if (!this.isAnimating)
            {
                Entity[] entities = this.pool.GetGroup(GameMatcher.MeteorStrikePowerUp).GetEntities();
                // The landing counter and the ended flag are reset before the new sequence, so
                // both halves of the ending condition start over.
                if (entities.Length > 0)
                {
                    endedAttackCount = 0;
                    isAnimationEnded = false;
                    tweens = new List<LTDescr>();
                    meteors = new List<GameObject>();
                    cancelDelayedCalls = false;
                }
                // Several markers in one frame are all destroyed but start a single sequence.
                foreach (Entity e in entities)
                {
                    this.pool.ReplaceGameStatus(GameStatus.POWERUP);
                    this.isAnimating = true;
                    this.pool.DestroyEntity(e);

                    GameServices.GetAudioService().PlayEffect("meteorstrikestart");
                }
            }
            else
            {
                this.tick++;
                // At tick 100 isAnimating clears and an end is attempted. It succeeds only if all
                // six meteors have already landed; otherwise the sixth landing retries it.
                if (this.tick == this.tickForAnimation)
                {
                    
                    this.tick = 0;
                    this.isAnimating = false;
                    AttemptEndingMeteorAttack();                   
                }
                else if (this.tick == 5)
                {
                    AnimateBigMeteorStrike();
                }
            }
        }

        /// <summary>
        /// Both the timer and the landing counter call this, and it proceeds only when both are
        /// done, so the second of the two finishes the attack. Example: a last landing at tick 80
        /// leaves the tick-100 call to finish; a later landing finishes it itself.
        /// </summary>
        private void AttemptEndingMeteorAttack()
        {
            if (!this.isAnimating && isAnimationEnded)
            {
                // The work runs two frames later on a coroutine attached through SceneAttachment.
                // The status is replaced only if a status entity exists.
                SceneAttachment.AttachCoroutine(PerformAfter(2, delegate ()
                {
                    if (pool.hasGameStatus)
                    {
                        this.pool.ReplaceGameStatus(GameStatus.WAITING_INPUT);
                    }
                    UiUtils.EnablePowerUpButtons();
                    ReturnParticles();
                }));
            }
        }

        /// <summary>
        /// Runs once per landing, including blank-column meteors, and clears the Attack flag each
        /// time.
        /// </summary>
        private void FinishMeteorStrikeAnimation()
        {
            GameServices.GetAudioService().PlayEffect("meteorstrikehit");

            heroAnim.SetBool("Attack", false);
            // Six matches the six columns spawned in AnimateBigMeteorStrike, so changing the
            // column count requires changing both.
            if(++endedAttackCount >= 6)
            {
                isAnimationEnded = true;
                AttemptEndingMeteorAttack();
            }
        }

        /// <summary>
        /// The flash is taken from the pool and recorded in particles even when it stays hidden, so
        /// it is still returned when the attack ends.
        /// </summary>
        private void PerformMeteorStrikeDamageAnimation(Entity enemy)
        {
            GameObject particle = ObjectPool.GetInstance().GetObject("Meteor4");
            particle.transform.localScale = new Vector3(1.4f, 
                1.4f, 1.4f);
            particles.Add(particle);
            // The target may have lost its view by landing time; then no flash is shown.
            if (enemy != null && enemy.hasView)
            {
                particle.transform.position = enemy.view.controller.position;
                particle.gameObject.SetActive(true);

                EnemyViewController controller = enemy.view.controller.gameObject.GetComponent<EnemyViewController>();
                controller.AnimateDamage();
            }
        }

        /// <summary>
        /// Damage and the hit event are skipped when the enemy is null or no longer has a view.
        /// </summary>
        private void PerformMeteorStrike(Entity enemy)
        {
            if (enemy != null && enemy.hasView)
            {
                enemy.health.ApplyDamage(new Damage(StageUtils.GetMeteorStrikeDamage()));
                GameEvents.RaiseHitEnemyEvent();
            }
        }

        private void ReturnParticles()
        {
            foreach (GameObject particle in particles)
            {
                ObjectPool.GetInstance().ReturnObject(particle);
            }
            particles.Clear();
        }

        /// <summary>
        /// For column i, the start is x = -5 + 2i (so -5, -3, -1, 1, 3 and 5) and y = commander y -
        /// 5.
        /// </summary>
        private void AnimateBigMeteorStrike()
        {
            //Show the meteors dropping for the entire grid!
            for (int i = 0; i < 6; ++i)
            {
                // The first enemy is looked up per column at spawn time, and both the enemy and
                // its grid position are captured for the later throw.
                Entity firstEnemy = GridUtils.GetFirstEnemy(this.pool, i);
                if (firstEnemy != null && firstEnemy.hasView)
                {
                    Vector3 enemyGridPosition = GridUtils.GetFirstEnemyPosition(this.pool, i);
                    GameObject meteor = GameObject.Instantiate(meteorPrefab);
                    meteors.Add(meteor);
                    Vector3 startPos = new Vector3(-5f
                         + 2f * i, game.player.commander.position.y
                        - 7f + 2f, 
                        0f);
                    Vector3 enemyPos = firstEnemy.view.controller.position;
                    meteor.transform.position = startPos;
                    // The sprite's up axis is aimed at a point using the enemy view's x and the
                    // grid position's y. Subtracting 90 converts the atan2 angle from +x to up.
                    meteor.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(enemyGridPosition.y - startPos.y, enemyPos.x - startPos.x) * 180 / Mathf.PI - 90);

                    // A random 0 to 1 second delay (float Range includes both ends) staggers the
                    // meteors.
                    float delay = UnityEngine.Random.Range(0f, 
                        1f);
                    // Storing the delayed call lets game end cancel it. The flag check also skips
                    // the throw after game end.
                    Tweens = LeanTween.delayedCall(delay, delegate () {
                        if (!cancelDelayedCalls)
                        {
                            ThrowMeteor(firstEnemy, meteor, enemyGridPosition, enemyPos, startPos, false);
                        }
                    });
                }else
                {
                    //Spawn but drop in the blank area
                    GameObject meteor = GameObject.Instantiate(meteorPrefab);
                    // A meteor in an empty column still lands and counts toward the six landings.
                    meteors.Add(meteor);
                    Vector3 startPos = new Vector3(-5f
                        + 2f * i,
                        game.player.commander.position.y - 7f
                        + 2f, 
                        0f);
                    // Same x as the start, so the angle below makes the meteor point straight
                    // along the column.
                    Vector3 enemyPos = new Vector3(startPos.x, 15f, 0f);
                    meteor.transform.position = startPos;
                    meteor.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(enemyPos.y - startPos.y, enemyPos.x - startPos.x) * 180 / Mathf.PI - 90);

                    float delay = UnityEngine.Random.Range(0f, 
                        1f);
                    Tweens = LeanTween.delayedCall(delay, delegate () {
                        if (!cancelDelayedCalls)
                        {
                            // The blank flag means the enemy and grid position are ignored when
                            // the meteor lands.
                            ThrowMeteor(firstEnemy, meteor, Vector3.zero, enemyPos, startPos, true);
                        }
                    });
                }
            } 
        }

        /// <summary>
        /// Switches on the meteor and tweens it to its target. On completion, a non-blank meteor
        /// flashes and damages its enemy, and every meteor is then destroyed and counted as a
        /// landing.
        /// </summary>
        private void ThrowMeteor(Entity enemy, GameObject meteor, Vector3 enemyGridPosition, Vector3 enemyPos, Vector3 startPos, bool blankArea)
        {
            meteor.SetActive(true);

            // A non-blank meteor moves to the grid position's x and y at the enemy view's depth.
            // Only the y difference sets the time: 8.5 units in y at 17 per second takes 0.5 s.
            if (!blankArea) {
                //Duration scales with the distance, so meteors fall at constant speed
                Tweens = LeanTween
                    .move(meteor, new Vector3(enemyGridPosition.x, enemyGridPosition.y, enemyPos.z), (enemyGridPosition.y - startPos.y) / 
                        17f)
                    .setOnComplete(delegate() {                       
                    // Null is checked here, and the strike methods recheck the view at landing
                    // time.
                    if (enemy != null)
                    {
                        PerformMeteorStrikeDamageAnimation(enemy);
                        PerformMeteorStrike(enemy);
                    }

                    // The meteor is destroyed rather than pooled, and its entry stays in meteors
                    // until game end or the next activation.
                    GameObject.Destroy(meteor);
                    FinishMeteorStrikeAnimation();
                }); } else {
                Tweens = LeanTween.move(meteor, enemyPos, (enemyPos.y - startPos.y) / 
                    17f)
                    .setOnComplete(delegate () {
                        GameObject.Destroy(meteor);
                        FinishMeteorStrikeAnimation();
                    });
            }
        }

        /// <summary>
        /// Yields once per frame, frames times, then runs work, so with 2 the work runs two frames
        /// later.
        /// </summary>
        private IEnumerator PerformAfter(int frames, System.Action work)
        {

            for (int i = 0; i < frames; ++i)
            {
                yield return null;
            }
            work();
        }

        /// <summary>
        /// Cancels every stored tween by id, sets the flag that blocks queued throws and destroys
        /// all meteors. Before the first activation both lists are null and are skipped.
        /// </summary>
        public void OnEndGame(string eventType, Dictionary<string, object> data)
        {
            cancelDelayedCalls = true;
            if (tweens != null)
            {
                for (int i = 0; i < tweens.Count; ++i)
                {
                    LeanTween.cancel(tweens[i].id);
                }
                tweens.Clear();
            }

            if (meteors != null)
            {
                for (int i = 0; i < meteors.Count; ++i)
                {
                    GameObject.Destroy(meteors[i]);
                }
                meteors.Clear();
            }
            
        }

        /// <summary>
        /// Removes the listener added in Initialize.
        /// </summary>
        public void TearDown()
        {
            EventBridge.RemoveListener(GameEvent.END, OnEndGame);
        }
    }
}

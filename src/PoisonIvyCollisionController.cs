/*
 * Handles a Poison Ivy projectile's collisions. When it hits an EnemySoft enemy that has no active
 * ghost and no shield on the Down side, it poisons that enemy once with pooled smoke, then damages
 * it, raises a hit event and plays a sound. Hitting a Wall plays a sound, and after a collision a
 * nearly horizontal velocity is bent away from the horizontal.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Services.AudioService;
using UnityEngine;

public class PoisonIvyCollisionController : MonoBehaviour
{

    Rigidbody2D rb;
    /// <summary>
    /// Caches the body whose velocity the bounce correction rewrites after every collision.
    /// </summary>
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("EnemySoft"))
        {
            EntityLink Projectile = GetComponentInParent<EntityLink>();
            EntityLink Enemy = collision.gameObject.GetComponent<EntityLink>();
            // With no contact points the method returns here, so the wall sound and bounce
            // correction are also skipped for that collision.
            if (collision.contacts.Length == 0)
                return;
            ContactDirection contactDirection = ContactHelper.GetContactDirection(collision.collider.bounds, collision.contacts[0].point);
            if (Projectile != null && Enemy != null && Enemy.entity.hasHealth && Projectile.entity.hasDamage)
            {
                // A shield blocks only hits whose first contact ContactHelper flags as Down; an
                // active ghost blocks hits from any side.
                bool hasEnemyShield = (contactDirection & ContactDirection.Down) != 0 && Enemy.entity.isShield;
                bool enemyHasGhost = Enemy.entity.hasGhost && Enemy.entity.ghost.isActive;
                if (!hasEnemyShield && !enemyHasGhost && Projectile.entity.heroUnit.data.heroType == HeroType.PoisonIvy)
                {
                    // Poison and its smoke are added only on the first qualifying hit; later hits
                    // still deal damage below but add no second smoke.
                    if (!Enemy.entity.hasPoisonHero)
                    {
                        Enemy.entity.AddPoisonHero(Projectile.entity.heroUnit.data.Damage);
                        GameObject poisonSmoke = ObjectPool.GetInstance().GetObject("PoisonivySmoke");
                        collision.collider.GetComponent<EnemyViewController>().AddParticleToList(poisonSmoke);

                        if (Enemy.entity.enemy.data.type.Equals("superstrong"))
                        {
                            poisonSmoke.transform.localScale = Vector3.one * 2.8f;
                        }
                        else
                            poisonSmoke.transform.localScale = Vector3.one * 1.4f;

                        // The smoke is placed on the enemy and parented to it before activation,
                        // so it follows the enemy.
                        poisonSmoke.transform.position = collision.collider.gameObject.transform.position;
                        poisonSmoke.transform.SetParent(collision.collider.gameObject.transform);
                        poisonSmoke.SetActive(true);
                    }
                    Enemy.entity.health.ApplyDamage(new Damage(Projectile.entity.damage.value));
                    GameEvents.RaiseHitEnemyEvent();
                    GameServices.GetAudioService().PlayEffect("poison_ivy_hit");
                }
            }
        }

        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            GameServices.GetAudioService().PlayEffect("hitwall");
        }

        // Vector3.Angle gives 0 to 180 degrees, so testing against both right and left catches
        // motion close to horizontal in either direction.
        float angleRight = Vector3.Angle(Vector3.right, rb.velocity);
        float angleLeft = Vector3.Angle(Vector3.left, rb.velocity);
        if (angleRight <= Constants.MIN_BOUNCE_ANGLE || angleLeft <= Constants.MIN_BOUNCE_ANGLE)
        {
            // Speed is kept while y gains one unit away from 0: velocity (10, 0.5) gives xSpeed
            // sqrt(100 - 1 - 1) ≈ 9.9 and y 1.5. Mathf.Sign(0) is 1, so a y of 0 becomes 1; a ball
            // too slow to keep its speed goes straight up or down.
            var xSpeed = Mathf.Sqrt(Mathf.Max(0f, Mathf.Pow(rb.velocity.x, 2) - 2 * Mathf.Abs(rb.velocity.y) - 1));

            rb.velocity = new Vector2(xSpeed * Mathf.Sign(rb.velocity.x), rb.velocity.y + Mathf.Sign(rb.velocity.y) * 1f);
        }
    }
}

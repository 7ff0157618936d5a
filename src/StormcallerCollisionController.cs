/*
 * Handles a projectile's collisions. An EnemySoft enemy that has no active ghost and no shield on
 * the Down side takes the projectile's damage and raises a hit event, and a Stormcaller projectile
 * also marks that enemy once. Hitting a Wall plays a sound, and a nearly horizontal velocity is
 * then bent away from the horizontal.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Services.AudioService;
using UnityEngine;

public class StormcallerCollisionController : MonoBehaviour
{

    Rigidbody2D rb;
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
            // A null or empty contact list skips only the enemy handling; the wall sound and
            // bounce correction below still run.
            if (collision.contacts != null && collision.contacts.Length > 0)
            {
                var contactDirection = ContactHelper.GetContactDirection(collision.collider.bounds, collision.contacts[0].point);
                if (Projectile != null && Enemy != null && Enemy.entity.hasHealth && Projectile.entity.hasDamage)
                {
                    var hasEnemyShield = (contactDirection & ContactDirection.Down) != 0 && Enemy.entity.isShield;
                    var enemyHasGhost = Enemy.entity.hasGhost && Enemy.entity.ghost.isActive;
                    if (!hasEnemyShield && !enemyHasGhost)
                    {
                        // Damage applies for any hero type; only the Stormcaller check below
                        // depends on it, and no hit sound is played here.
                        Enemy.entity.health.ApplyDamage(new Damage(Projectile.entity.damage.value));
                        GameEvents.RaiseHitEnemyEvent();
                        // The flag is set only when not already set, so repeated hits leave it
                        // unchanged.
                        if (Projectile.entity.heroUnit.data.heroType == HeroType.Stormcaller && !Enemy.entity.isStormcallerHero)
                        {
                            Enemy.entity.IsStormcallerHero(true);
                        }
                    }

                }
            }
        }

        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            GameServices.GetAudioService().PlayEffect("hitwall");
        }

        // Both angles are checked because Vector3.Angle returns an unsigned 0 to 180 degree value.
        float angleRight = Vector3.Angle(Vector3.right, rb.velocity);
        float angleLeft = Vector3.Angle(Vector3.left, rb.velocity);
        if (angleRight <= Constants.MIN_BOUNCE_ANGLE || angleLeft <= Constants.MIN_BOUNCE_ANGLE)
        {
            // Speed is kept while y gains one unit away from 0: velocity (-10, -0.5) gives xSpeed
            // sqrt(100 - 1 - 1) ≈ 9.9, so velocity becomes (-9.9, -1.5); a ball too slow to keep its
            // speed goes straight up or down.
            var xSpeed = Mathf.Sqrt(Mathf.Max(0f, Mathf.Pow(rb.velocity.x, 2) - 2 * Mathf.Abs(rb.velocity.y) - 1));

            rb.velocity = new Vector2(xSpeed * Mathf.Sign(rb.velocity.x), rb.velocity.y + Mathf.Sign(rb.velocity.y) * 1f);
        }
    }
}

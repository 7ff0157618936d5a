/*
 * Handles a unit's collisions. On hitting the "EnemySoft" layer it damages the enemy unless the
 * enemy is shielded and the contact is flagged Down, and plays the matching sound. Wall hits play
 * their own sound. Afterwards, any near-horizontal velocity is bent so the body gains vertical
 * speed.
 */
using BrataRen.Bounzy;
using UnityEngine;

public class UnitCollisionController : MonoBehaviour
{
    private Rigidbody2D rb;

    private void Awake()
    {
        // Cached once here because every collision reads and rewrites this body's velocity.
        rb = GetComponent<Rigidbody2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("EnemySoft"))
        {
            // The own link may sit on a parent, but the enemy's must be on the collided object
            // itself.
            EntityLink thisEntityLink = GetComponentInParent<EntityLink>();
            EntityLink enemyEntityLink = collision.gameObject.GetComponent<EntityLink>();

            if (collision.contacts != null && collision.contacts.Length > 0)
            {
                // Only the first contact point is used, measured against the enemy collider's
                // bounds.
                var contactDirection = ContactHelper.GetContactDirection(collision.collider.bounds, collision.contacts[0].point);
                if (thisEntityLink != null
                    && enemyEntityLink != null
                    && enemyEntityLink.entity.hasHealth
                    && thisEntityLink.entity.hasDamage)
                {
                    bool isShielded = FlagsHelper.IsSet(contactDirection, ContactDirection.Down)
                                      && enemyEntityLink.entity.isShield;

                    if (!isShielded)
                    {
                        enemyEntityLink.entity.health.ApplyDamage(new Damage(thisEntityLink.entity.damage.value));
                        GameEvents.RaiseHitEnemyEvent();
                        GameServices.GetAudioService().PlayEffect("enemyhit", 1f, 1f, false);
                    }
                    else
                    {
                        GameServices.GetAudioService().PlayEffect("shieldhit", 1f, 1f, false);
                    }
                }
            }
        }

        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            GameServices.GetAudioService().PlayEffect("hitwall", 1f, 1f, false);
        }

        // Vector3.Angle is unsigned and returns 0 for a zero vector, so a stopped body counts as
        // horizontal here.
        float angleRight = Vector3.Angle(Vector2.right, rb.velocity);
        float angleLeft = Vector3.Angle(Vector2.left, rb.velocity);

        // Testing both directions catches motion within MIN_BOUNCE_ANGLE of horizontal whether
        // moving left or right.
        if (angleRight <= Constants.MIN_BOUNCE_ANGLE || angleLeft <= Constants.MIN_BOUNCE_ANGLE)
        {
            // Total speed stays the same while vertical speed gains one unit away from 0. For
            // example, (10, 0) becomes about (9.95, 1). Mathf.Sign(0) is 1, so a flat ball turns
            // upward; a ball too slow to keep its speed goes straight up or down.
            float xSpeed = Mathf.Sqrt(Mathf.Max(0f, Mathf.Pow(rb.velocity.x, 2) - (2 * Mathf.Abs(rb.velocity.y)) - 1f));
            rb.velocity = new Vector2(xSpeed * Mathf.Sign(rb.velocity.x),
                                rb.velocity.y + Mathf.Sign(rb.velocity.y) * 1f);
        }
    }
}

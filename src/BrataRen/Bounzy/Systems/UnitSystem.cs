using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // A unit collides only while in play: from when it rises into the field (above
    // ACTIVATE_UNIT_THRESHOLD_Y, within ACTIVATE_UNIT_THRESHOLD_X of the middle) until it drops
    // back below DEACTIVATE_UNIT_THRESHOLD_Y; a hero uses HERO_UNIT_THRESHOLD_Y for both. A unit
    // waiting for its launch stays still and does not collide, and units pass through each other,
    // as the project's layer matrix has it.
    public class UnitSystem : IInitializeSystem, IExecuteSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Unit"), LayerMask.NameToLayer("Unit"));
        }

        public void Execute()
        {
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.View).AnyOf(GameMatcher.Unit, GameMatcher.HeroUnit).NoneOf(GameMatcher.BringDownBalls)).GetEntities())
            {
                Transform t = e.view.controller.transform;
                Collider2D collider = t.GetComponent<CircleCollider2D>();
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                Vector2 velocity = body.velocity;
                float activateY = e.hasHeroUnit ? Constants.HERO_UNIT_THRESHOLD_Y : Constants.ACTIVATE_UNIT_THRESHOLD_Y;
                float deactivateY = e.hasHeroUnit ? Constants.HERO_UNIT_THRESHOLD_Y : Constants.DEACTIVATE_UNIT_THRESHOLD_Y;
                if (e.hasForce)
                {
                    collider.enabled = false;
                    body.velocity = Vector2.zero;
                }
                else if (velocity.y > 0f && t.position.y > activateY && Mathf.Abs(t.position.x) < Constants.ACTIVATE_UNIT_THRESHOLD_X)
                {
                    collider.enabled = true;
                }
                else if (velocity.y < 0f && t.position.y < deactivateY)
                {
                    collider.enabled = false;
                }
            }
        }
    }
}

using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // Launches each unit once its turn in the volley comes: its force is given at once, as an
    // impulse on a body of mass 1. An army unit flies on the Unit layer, where it hurts what it
    // meets, in its power level's look.
    public class ForceSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute()
        {
            foreach (Entity e in pool.GetGroup(Matcher.AllOf(GameMatcher.Force, GameMatcher.View)).GetEntities())
            {
                e.force.delay -= Time.deltaTime;
                if (e.force.delay > 0f)
                {
                    continue;
                }
                GameObject ball = e.view.controller.gameObject;
                if (e.hasUnit)
                {
                    ball.layer = LayerMask.NameToLayer("Unit");
                    if (ball.GetComponent<UnitCollisionController>() == null)
                    {
                        ball.AddComponent<UnitCollisionController>();
                    }
                    ball.GetComponent<SpriteRenderer>().sprite = UnitVisualFactory.Instance.GetUnitVisual(e.unit.data.powerLevel).visual;
                }
                ball.GetComponent<Rigidbody2D>().velocity += e.force.value;
                e.RemoveForce();
            }
        }
    }
}

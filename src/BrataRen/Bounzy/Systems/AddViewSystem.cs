using System.Collections.Generic;
using UnityEngine;
using Entitas;

namespace BrataRen.Bounzy
{
    // An entity with a resource gets its view from the object pool, under this match's "Game
    // Views" object (Main.DestroyGame removes it), linked back to the entity (EntityLink). When the view goes,
    // with its entity or alone, it is reset and returned to the pool.
    public class AddViewSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Resource.OnEntityAdded(); } }

        private Pool pool;
        private Transform container;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
            container = new GameObject("Game Views").transform;
            pool.GetGroup(GameMatcher.View).OnEntityRemoved += (group, entity, index, component) =>
            {
                ViewController view = ((ViewComponent)component).controller;
                view.Reset();
                ObjectPool.GetInstance().ReturnObject(view.gameObject);
            };
        }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity e in entities)
            {
                GameObject go = ObjectPool.GetInstance().GetObject(e.resource.name);
                go.transform.SetParent(container, false);
                ViewController view = e.hasEnemy ? go.GetComponent<EnemyViewController>() : go.GetComponent<ViewController>();
                view.Link(e, pool);
                // Enemies appear growing in; units are in play at once.
                view.Show(e.hasEnemy);
                e.AddView(view);
            }
        }
    }
}

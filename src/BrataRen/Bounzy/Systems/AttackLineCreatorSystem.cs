using Entitas;

namespace BrataRen.Bounzy
{
    // Takes the match's attack lines from the pool, hidden until the player aims, and gives them
    // back when the match ends.
    public class AttackLineCreatorSystem : IInitializeSystem, ITearDownSystem, ISetPool
    {
        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Initialize()
        {
            for (int i = 0; i < Constants.ATTACK_LINE_COUNT; i++)
            {
                AttackLineController line = ObjectPool.GetInstance().GetObject("AttackLine").GetComponent<AttackLineController>();
                line.Toggle(false);
                pool.CreateEntity().AddAttackLine(line);
            }
        }

        public void TearDown()
        {
            foreach (Entity e in pool.GetGroup(GameMatcher.AttackLine).GetEntities())
            {
                ObjectPool.GetInstance().ReturnObject(e.attackLine.controller.gameObject);
            }
        }
    }
}

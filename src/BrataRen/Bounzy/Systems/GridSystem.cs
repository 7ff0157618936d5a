using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    // Keeps the grid's cells in step with the enemies' nodes, and places each enemy at the centre
    // of its cells. Cells outside the grid (above the far row, or at the wall) hold nothing.
    public class GridSystem : IReactiveSystem, ISetPool
    {
        public TriggerOnEvent trigger { get { return GameMatcher.Node.OnEntityAdded(); } }

        private Pool pool;

        public void SetPool(Pool pool)
        {
            this.pool = pool;
            // A node that moves or goes, with its entity or alone, leaves its cells at once.
            pool.GetGroup(GameMatcher.Node).OnEntityRemoved += (group, entity, index, component) =>
            {
                Entity[,] nodes = pool.grid.nodes;
                for (int x = 0; x < nodes.GetLength(0); x++)
                {
                    for (int y = 0; y < nodes.GetLength(1); y++)
                    {
                        if (nodes[x, y] == entity)
                        {
                            nodes[x, y] = null;
                        }
                    }
                }
            };
        }

        public void Execute(List<Entity> entities)
        {
            GridComponent grid = pool.grid;
            foreach (Entity e in entities)
            {
                Size size = e.enemy.data.size;
                int left = (int)e.node.origin.x;
                int top = (int)e.node.origin.y;
                for (int x = left; x < left + size.width; x++)
                {
                    for (int y = top; y < top + size.height; y++)
                    {
                        if (x >= 0 && y >= 0 && x < grid.size.width && y < grid.size.height)
                        {
                            grid.nodes[x, y] = e;
                        }
                    }
                }
                e.ReplacePosition(GridUtils.GetPosition(e.node.origin, size));
            }
        }
    }
}

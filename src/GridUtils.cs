using System.Collections.Generic;
using Entitas;
using BrataRen.Bounzy;
using UnityEngine;

// The enemy grid: column x is centred at -5 + 2x and row y at 11 - 2y, so cells are 2 units square,
// row 0 is the far row and the last row lies just above the wall. An enemy's node is its top-left
// cell.
public static class GridUtils
{
    public static Vector3 GetPosition(Vector2 origin, Size size)
    {
        return new Vector3(-5f + 2f * origin.x + (size.width - 1), 11f - 2f * origin.y - (size.height - 1), Constants.ENEMY_Z);
    }

    public static int GetBottomIndexY(Entity e)
    {
        return (int)e.node.origin.y + e.enemy.data.size.height - 1;
    }

    // The first enemy of a column is the one nearest the wall.
    public static Entity GetFirstEnemy(Pool pool, int column)
    {
        int row = GetFirstEnemyRow(pool, column);
        return row < 0 ? null : pool.grid.nodes[column, row];
    }

    // The centre of the column's cell where its first enemy stands.
    public static Vector3 GetFirstEnemyPosition(Pool pool, int column)
    {
        return GetPosition(new Vector2(column, GetFirstEnemyRow(pool, column)), new Size(1, 1));
    }

    // The enemies in the cells up to distance away from origin, other than the one at origin.
    public static Entity[] GetNeighbors(Pool pool, Vector2 origin, int distance)
    {
        GridComponent grid = pool.grid;
        List<Entity> neighbors = new List<Entity>();
        for (int x = (int)origin.x - distance; x <= (int)origin.x + distance; x++)
        {
            for (int y = (int)origin.y - distance; y <= (int)origin.y + distance; y++)
            {
                if (x < 0 || y < 0 || x >= grid.size.width || y >= grid.size.height)
                {
                    continue;
                }
                Entity e = grid.nodes[x, y];
                if (e != null && e.node.origin != origin && !neighbors.Contains(e))
                {
                    neighbors.Add(e);
                }
            }
        }
        return neighbors.ToArray();
    }

    private static int GetFirstEnemyRow(Pool pool, int column)
    {
        GridComponent grid = pool.grid;
        for (int y = grid.size.height - 1; y >= 0; y--)
        {
            if (grid.nodes[column, y] != null)
            {
                return y;
            }
        }
        return -1;
    }
}

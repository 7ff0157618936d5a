/*
 * Carries an enemy's EnemyData; its type picks the health bar colour.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class EnemyComponent : IComponent
    {
        public EnemyData data;
    }
}

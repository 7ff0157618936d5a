/*
 * The single game status; AdvanceWaveSystem and EnemyWarningSystem react when it is added.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    public class GameStatusComponent : IComponent
    {
        public GameStatus value;
    }
}

/*
 * The single grid: its size and a two-dimensional array of node entities.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    public class GridComponent : IComponent
    {
        public Size size;
        public Entity[,] nodes;
    }
}

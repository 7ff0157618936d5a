using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.ALDATIA
{
    [Game]
    public class MeteorStrikePowerUpComponent : IComponent
    {

    }
}

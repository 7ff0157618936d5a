/*
 * Empty marker entity that requests a meteor strike power-up.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    public class MeteorStrikePowerUpComponent : IComponent
    {

    }
}

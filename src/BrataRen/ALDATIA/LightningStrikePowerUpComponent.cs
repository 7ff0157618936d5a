/*
 * Empty marker entity that requests a lightning strike power-up.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    public class LightningStrikePowerUpComponent : IComponent
    {

    }
}

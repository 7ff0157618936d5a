/*
 * Single UI-context Entitas component holding the hero's name, description text and image path.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Ui]
    [SingleEntity]
    public class HeroInfoComponent : IComponent
    {
        public string heroName;
        public string heroInfo;
        public string heroInfoImagePath;
    }
}

/*
 * Single-entity Entitas UI component holding a hero's name, info text and info image path.
 */
using Entitas;
using Entitas.CodeGenerator;


namespace BrataRen.ALDATIA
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

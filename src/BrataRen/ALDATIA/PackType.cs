/*
 * Purchasable pack kinds; UnitPack is the zero default.
 */
namespace BrataRen.Bounzy
{
    public enum PackType
    {
        UnitPack,
        GoldPack,
        DiamondPack,
        RemoveAds,
        SkipRV
    }


}

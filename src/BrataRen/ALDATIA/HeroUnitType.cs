/*
 * Hero placement, Frontline (0) or Backside (1); a separate type from UnitType, so converting
 * needs a cast.
 */
namespace BrataRen.Bounzy
{
	public enum HeroUnitType
	{
		Frontline,
		Backside,
	}
}

/*
 * Events for a hero added to the frontline or the backside.
 */
namespace BrataRen.Bounzy
{
	public enum HeroEvent
	{
		AddedFrontline,
		AddedBackside
	}
}

/*
 * The six hero kinds; Juggernaut is the zero default.
 */
namespace BrataRen.Bounzy
{
	public enum HeroType
	{
		Juggernaut,
		Kamikaze,
		Ninja,
		PoisonIvy,
		Hotshot,
		Stormcaller,
	}
}

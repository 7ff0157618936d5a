/*
 * Game events; END is the only member, with value zero.
 */
namespace BrataRen.Bounzy
{
	public enum GameEvent
	{
		END,
	}
}

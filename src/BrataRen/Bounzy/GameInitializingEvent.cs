using UnityEngine.Events;

namespace BrataRen.Bounzy
{
	// Raised by GameController.Awake with the match's game data.
	public class GameInitializingEvent : UnityEvent<GameData>
	{
	}
}

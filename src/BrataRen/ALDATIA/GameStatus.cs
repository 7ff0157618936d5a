/*
 * Phases of play, covering player attacks, enemy turns, tutorial, pause, power-ups and endings;
 * WAITING_INPUT is the zero default.
 */
namespace BrataRen.Bounzy
{
	public enum GameStatus
	{
		WAITING_INPUT,
		PLAYER_START_ATTACK,
		PLAYER_ATTACKING,
		PLAYER_ATTACK_OVER,
		ENEMIES_ADVANCING,
		ENEMIES_ATTACKING,
		ENEMIES_ATTACK_OVER,
		ENEMIES_SPAWNING,
		TUTORIAL,
		PAUSED,
		POWERUP,
		STAGE_ENDED,
		GAME_OVER,
	}
}

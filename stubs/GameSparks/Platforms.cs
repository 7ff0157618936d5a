// Stands in for the GameSparks SDK's platform interfaces that src/GameSparks/Platforms extends.
namespace GameSparks.Platforms
{
	public interface IGameSparksTimer
	{
	}

	public interface IGameSparksWebSocket
	{
	}
}

/*
 * Web socket driven from outside: callers trigger open, close, error and message events and call
 * Update, which returns a bool.
 */
namespace GameSparks.Platforms
{
	public interface IControlledWebSocket : IGameSparksWebSocket
	{
		int SocketId {
			get;
		}
		void TriggerOnClose();
		void TriggerOnOpen();
		void TriggerOnError(string message);
		void TriggerOnMessage(string message);
		bool Update();
	}
}

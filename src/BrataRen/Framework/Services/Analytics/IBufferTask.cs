/*
 * Buffer task and buffer kinds with fixed values, and a buffer contract to send, persist, kick the
 * queue and destroy.
 */
using GGAnalytics.SDK;

namespace BrataRen.Framework.Services.Analytics
{
	public enum BufferTaskType
	{
		ADD = 0,
		REMOVE_HEAD = 1,
		PERSIST = 2,
		SEND = 3
	}

	public enum BufferType
	{
		SYNC = 0,
		ASYNC = 1,
		ASYNC_PARTITIONED = 2,
	}

	public interface IBuffer 
	{
		void Send(Event anEvent);
		void Persist();
		void KickQueue();

		void DestroyBuffer();
	}
}

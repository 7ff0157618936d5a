using System;

namespace BrataRen.Framework.Services.TimeService
{
	// No time server is asked (ServerTimeConfig names one): the time is the device clock's.
	public class ServerTime : IService
	{
		// Unix time in seconds.
		public long GetTimestamp()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}
}

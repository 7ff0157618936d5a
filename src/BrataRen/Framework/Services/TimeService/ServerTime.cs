// Stand-in for the time server (ServerTimeConfig names one): no server is asked, the time is the device clock's.
using System;

namespace BrataRen.Framework.Services.TimeService
{
	public class ServerTime : IService
	{
		// Unix time in seconds.
		public long GetTimestamp()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}
}

using System;

namespace BrataRen.Framework.Services.GameBackend
{
	// An error from the game's server. Its message is the server's error text: the errors' JSON where the server sent some.
	public class GameBackendServiceException : Exception
	{
		public GameBackendServiceException(string message) : base(message)
		{
		}

		public string rawAsJSON { get { return Message; } }
	}
}

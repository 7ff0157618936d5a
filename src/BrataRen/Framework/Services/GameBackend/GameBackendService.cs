namespace BrataRen.Framework.Services.GameBackend
{
	// The backend's log, under its own category.
	public static class GameBackendService
	{
		public static void Log(string message)
		{
			UnityEngine.Debug.Log("[" + Constants.LOG_WRITER_CATEGORY + "] " + message);
		}
	}
}

namespace BrataRen.Framework.Logger
{
	// Writes to the Unity log, tagged with its type's name, only when enabled.
	public class LogWriter
	{
		private readonly string _tag;
		private readonly bool _enabled;

		public LogWriter(string tag, bool enabled)
		{
			_tag = tag;
			_enabled = enabled;
		}

		public void Debug(string message)
		{
			if (_enabled)
			{
				UnityEngine.Debug.Log("[" + _tag + "] " + message);
			}
		}

		public void Warning(string message)
		{
			if (_enabled)
			{
				UnityEngine.Debug.LogWarning("[" + _tag + "] " + message);
			}
		}
	}
}

/*
 * Gives the app version, read from Unity's Application.version on each access.
 */
using UnityEngine;

namespace BrataRen.Framework.Core
{
	public static class AppSettings
	{
		public static string version
		{
			get { return Application.version; }
		}
	}
}

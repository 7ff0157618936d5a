/*
 * Makes a LogWriter named with the given type's short name.
 */
using System;

namespace BrataRen.Framework.Logger
{
	public static class GGLogger
	{
		public static LogWriter GetLogWriter(Type type, bool enabled)
		{
			return new LogWriter(type.Name, enabled);
		}
	}
}

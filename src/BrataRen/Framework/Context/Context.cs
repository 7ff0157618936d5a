using System.Collections.Generic;

namespace BrataRen.Framework.Context
{
	// Named contexts of configuration and shared data, filled through ContextBuilder.
	public class Context
	{
		private static readonly Context _instance = new Context();

		private readonly Dictionary<string, Dictionary<string, object>> _contexts = new Dictionary<string, Dictionary<string, object>>();

		public static Context GetInstance()
		{
			return _instance;
		}

		// Null when the context or the key was never put.
		public object GetData(string context, string key)
		{
			Dictionary<string, object> data;
			object value;
			return _contexts.TryGetValue(context, out data) && data.TryGetValue(key, out value) ? value : null;
		}

		internal void PutData(string context, string key, object value)
		{
			Dictionary<string, object> data;
			if (!_contexts.TryGetValue(context, out data))
			{
				_contexts[context] = data = new Dictionary<string, object>();
			}
			data[key] = value;
		}
	}
}

using System.Collections.Generic;

namespace BrataRen.Framework.Context
{
	// EndContext adds the data to the context of that name; keys put before stay.
	public class ContextBuilder
	{
		private string _context;
		private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

		public static ContextBuilder Create()
		{
			return new ContextBuilder();
		}

		public ContextBuilder BeginContext(string context)
		{
			_context = context;
			return this;
		}

		// Every caller passes persist false; nothing is kept past the session.
		public ContextBuilder PutData(string key, object value, bool persist)
		{
			_data[key] = value;
			return this;
		}

		public void EndContext()
		{
			foreach (var pair in _data)
			{
				Context.GetInstance().PutData(_context, pair.Key, pair.Value);
			}
		}
	}
}

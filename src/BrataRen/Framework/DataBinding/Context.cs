using System.Collections.Generic;

namespace BrataRen.DataBinding.Core
{
	// Values the UI binds to, by path.
	public class Context
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public void SetValue(string path, object value)
		{
			_values[path] = value;
		}

		// What the bound views would read.
		public IReadOnlyDictionary<string, object> values
		{
			get { return _values; }
		}
	}
}

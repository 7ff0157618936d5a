using System.Collections.Generic;

namespace BrataRen.DataBinding.Core
{
	public class ContextManager
	{
		public static ContextManager Inst { get; } = new ContextManager();

		private readonly Dictionary<string, Context> _contexts = new Dictionary<string, Context>();

		// A context is made on first use.
		public Context this[string name]
		{
			get
			{
				Context context;
				if (!_contexts.TryGetValue(name, out context))
				{
					_contexts[name] = context = new Context();
				}
				return context;
			}
		}

		// Starts every binding context empty; the game fills them right after.
		public void Init()
		{
			_contexts.Clear();
		}
	}
}

using System;
using System.Collections.Generic;

namespace BrataRen.Framework.Services
{
	public class ServiceLocator
	{
		public static ServiceLocator Instance { get; } = new ServiceLocator();

		private readonly Dictionary<Type, IService> _services = new Dictionary<Type, IService>();

		// Adds to what is loaded (a type loaded again is replaced). All are registered before any
		// Awake, so Awake and Start may look up the others.
		public void LoadServices(Dictionary<Type, IService> services, Action onComplete)
		{
			foreach (var pair in services)
			{
				_services[pair.Key] = pair.Value;
			}
			foreach (var service in services.Values)
			{
				(service as IProvider)?.Awake();
			}
			foreach (var service in services.Values)
			{
				(service as IProvider)?.Start();
			}
			onComplete?.Invoke();
		}

		public T GetService<T>()
		{
			IService service;
			return _services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
		}
	}
}

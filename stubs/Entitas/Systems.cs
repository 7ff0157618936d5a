// Stands in for the Entitas library: the system interfaces and Systems, which runs its systems in the order added.
using System.Collections.Generic;

namespace Entitas {
	public interface ISystem {
	}

	public interface IInitializeSystem : ISystem {
		void Initialize();
	}

	public interface IExecuteSystem : ISystem {
		void Execute();
	}

	public interface ITearDownSystem : ISystem {
		void TearDown();
	}

	public interface IReactiveExecuteSystem : ISystem {
		void Execute(List<Entity> entities);
	}

	public interface IReactiveSystem : IReactiveExecuteSystem {
		TriggerOnEvent trigger { get; }
	}

	public interface IMultiReactiveSystem : IReactiveExecuteSystem {
		TriggerOnEvent[] triggers { get; }
	}

	public interface ISetPool {
		void SetPool(Pool pool);
	}

	public interface ISetPools {
		void SetPools(Pools pools);
	}

	public class Systems : IInitializeSystem, IExecuteSystem, ITearDownSystem {
		readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
		readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
		readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

		// A reactive system's own Initialize and TearDown run through its wrapper's place in the order.
		public virtual Systems Add(ISystem system) {
			var reactive = system as ReactiveSystem;
			var inner = reactive != null ? reactive.subsystem : system;
			if (inner is IInitializeSystem) {
				_initializeSystems.Add((IInitializeSystem)inner);
			}
			if (system is IExecuteSystem) {
				_executeSystems.Add((IExecuteSystem)system);
			}
			if (inner is ITearDownSystem) {
				_tearDownSystems.Add((ITearDownSystem)inner);
			}
			return this;
		}

		public virtual void Initialize() {
			foreach (var system in _initializeSystems) {
				system.Initialize();
			}
		}

		public virtual void Execute() {
			foreach (var system in _executeSystems) {
				system.Execute();
			}
		}

		public virtual void TearDown() {
			foreach (var system in _tearDownSystems) {
				system.TearDown();
			}
		}

		public void ClearReactiveSystems() {
			foreach (var system in _executeSystems) {
				if (system is ReactiveSystem) {
					((ReactiveSystem)system).Clear();
				} else if (system is Systems) {
					((Systems)system).ClearReactiveSystems();
				}
			}
		}
	}

	public class Feature : Systems {
		public readonly string name;

		public Feature(string name) {
			this.name = name;
		}
	}
}

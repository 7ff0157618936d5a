// Stands in for the Entitas library: pool helpers that hand a system its pool(s) and wrap reactive systems.
namespace Entitas {
	public static class PoolExtension {
		public static Entity[] GetEntities(this Pool pool, IMatcher matcher) {
			return pool.GetGroup(matcher).GetEntities();
		}

		public static ISystem CreateSystem(this Pool pool, ISystem system) {
			if (system is ISetPool) {
				((ISetPool)system).SetPool(pool);
			}
			if (system is IReactiveSystem) {
				return new ReactiveSystem(pool, (IReactiveSystem)system);
			}
			if (system is IMultiReactiveSystem) {
				return new ReactiveSystem(pool, (IMultiReactiveSystem)system);
			}
			return system;
		}

		public static ISystem CreateSystem(this Pool pool, ISystem system, Pools pools) {
			if (system is ISetPools) {
				((ISetPools)system).SetPools(pools);
			}
			return pool.CreateSystem(system);
		}
	}
}

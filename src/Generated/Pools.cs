// Generated code, in the Entitas code generator's shape: the project's pools.

using Entitas;

public static class PoolsGeneratedExtension {
	static Pools _sharedInstance;

	extension(Pools pools) {
		// Static extension property: the first read creates one Pools object kept for later reads,
		// and the setter can swap it out.
		public static Pools sharedInstance { get { return _sharedInstance ?? (_sharedInstance = new Pools()); } set { _sharedInstance = value; } }

		// Null until SetAllPools runs, since allPools?[0] short-circuits on a null array.
		public Pool game { get { return pools.allPools?[0]; } }
		public Pool input { get { return pools.allPools?[1]; } }
		public Pool common { get { return pools.allPools?[2]; } }
		public Pool meta { get { return pools.allPools?[3]; } }

		// Each call builds four empty pools and drops the previous ones.
		public void SetAllPools() { pools.allPools = new[] { new Pool(), new Pool(), new Pool(), new Pool() }; }
	}
}

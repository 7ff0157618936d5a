// Stands in for the Entitas library: the set of a project's pools; the project's generated code creates and names them.
namespace Entitas {
	public class Pools {
		public Pool[] allPools { get; set; }
	}
}

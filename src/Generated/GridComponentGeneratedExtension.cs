// Generated code, in the Entitas code generator's shape: the Grid component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class GridComponentGeneratedExtension {
	/// <summary>
	/// Stores the given Entity[,] reference itself, so later writes to that array show through
	/// grid.nodes.
	/// </summary>
	static GridComponent Create(Size newSize, Entity[,] newNodes) { var c = new GridComponent(); c.size = newSize; c.nodes = newNodes; return c; }

	extension(Entity entity) {
		public GridComponent grid { get { return (GridComponent)entity.GetComponent(ComponentIndex<GridComponent>.value); } }
		public Entity AddGrid(Size newSize, Entity[,] newNodes) { return entity.AddComponent(ComponentIndex<GridComponent>.value, Create(newSize, newNodes)); }
	}

	extension(Pool pool) {
		// Read through GetSingleEntity, so it gives null before any grid entity exists and throws
		// if two entities carry a grid.
		public Entity gridEntity { get { return pool.GetGroup(GameMatcher.Grid).GetSingleEntity(); } }
		// Returns null rather than throwing when there is no grid entity, so callers must check.
		public GridComponent grid { get { var e = pool.gridEntity; return e == null ? null : e.grid; } }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherGrid;

	public static IMatcher Grid { get { return _matcherGrid ?? (_matcherGrid = Matcher.AllOf(ComponentIndex<GridComponent>.value)); } }
}

// Stands in for the Entitas library: component indices, given out per component type on first use.
namespace Entitas {
	public interface IComponent {
	}

	public static class ComponentIndex {
		internal static int count;
	}

	public static class ComponentIndex<T> where T : IComponent {
		public static readonly int value = ComponentIndex.count++;
	}
}

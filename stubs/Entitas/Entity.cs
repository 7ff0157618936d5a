// Stands in for the Entitas library: an entity holds its components by index and tells its pool of each change.
using System;

namespace Entitas {
	public class Entity {
		public readonly int creationIndex;
		internal Pool _pool;
		IComponent[] _components = new IComponent[ComponentIndex.count];

		internal Entity(Pool pool, int creationIndex) {
			_pool = pool;
			this.creationIndex = creationIndex;
		}

		public Entity AddComponent(int index, IComponent component) {
			if (HasComponent(index)) {
				// This stub throws InvalidOperationException; Entitas throws its own
				// EntityAlreadyHasComponentException.
				throw new InvalidOperationException("Entity " + creationIndex + " already has " + component.GetType().Name);
			}
			if (index >= _components.Length) {
				Array.Resize(ref _components, Math.Max(index + 1, ComponentIndex.count));
			}
			_components[index] = component;
			if (_pool != null) {
				_pool.OnComponentAddedOrRemoved(this, index, component);
			}
			return this;
		}

		public Entity ReplaceComponent(int index, IComponent component) {
			if (!HasComponent(index)) {
				return AddComponent(index, component);
			}
			var previous = _components[index];
			_components[index] = component;
			if (_pool != null) {
				_pool.OnComponentReplaced(this, index, previous, component);
			}
			return this;
		}

		public Entity RemoveComponent(int index) {
			if (!HasComponent(index)) {
				throw new InvalidOperationException("Entity " + creationIndex + " has no component with index " + index);
			}
			var previous = _components[index];
			_components[index] = null;
			if (_pool != null) {
				_pool.OnComponentAddedOrRemoved(this, index, previous);
			}
			return this;
		}

		public IComponent GetComponent(int index) {
			// Gives null for a missing component in this stub, unlike Entitas, which throws
			// EntityDoesNotHaveComponentException.
			return index < _components.Length ? _components[index] : null;
		}

		public bool HasComponent(int index) {
			return index < _components.Length && _components[index] != null;
		}

		internal void RemoveAllComponents() {
			for (int i = 0; i < _components.Length; i++) {
				if (_components[i] != null) {
					RemoveComponent(i);
				}
			}
		}
	}
}

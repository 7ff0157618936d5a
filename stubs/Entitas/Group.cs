// Stands in for the Entitas library: the entities of a pool that match a matcher, with events as they join and leave.
using System.Collections.Generic;

namespace Entitas {
	public class Group {
		public delegate void GroupChanged(Group group, Entity entity, int index, IComponent component);

		public event GroupChanged OnEntityAdded;
		public event GroupChanged OnEntityRemoved;

		public readonly IMatcher matcher;
		readonly List<Entity> _entities = new List<Entity>();
		readonly HashSet<Entity> _entitySet = new HashSet<Entity>();
		Entity[] _entitiesCache;

		public Group(IMatcher matcher) {
			this.matcher = matcher;
		}

		public int count { get { return _entities.Count; } }

		public Entity[] GetEntities() {
			return _entitiesCache ?? (_entitiesCache = _entities.ToArray());
		}

		public Entity GetSingleEntity() {
			if (_entities.Count > 1) {
				// This stub throws InvalidOperationException; Entitas throws its own exception
				// type for this case.
				throw new System.InvalidOperationException("Group holds " + _entities.Count + " entities, not one");
			}
			return _entities.Count == 1 ? _entities[0] : null;
		}

		internal void HandleEntitySilently(Entity entity) {
			if (matcher.Matches(entity) && _entitySet.Add(entity)) {
				_entities.Add(entity);
				_entitiesCache = null;
			}
		}

		internal void HandleEntity(Entity entity, int index, IComponent component) {
			if (matcher.Matches(entity)) {
				if (_entitySet.Add(entity)) {
					_entities.Add(entity);
					_entitiesCache = null;
					if (OnEntityAdded != null) {
						OnEntityAdded(this, entity, index, component);
					}
				}
			} else if (_entitySet.Remove(entity)) {
				_entities.Remove(entity);
				_entitiesCache = null;
				if (OnEntityRemoved != null) {
					OnEntityRemoved(this, entity, index, component);
				}
			}
		}

		// A replaced component counts as the old one removed and the new one added.
		internal void UpdateEntity(Entity entity, int index, IComponent previous, IComponent component) {
			if (_entitySet.Contains(entity)) {
				if (OnEntityRemoved != null) {
					OnEntityRemoved(this, entity, index, previous);
				}
				if (OnEntityAdded != null) {
					OnEntityAdded(this, entity, index, component);
				}
			}
		}
	}
}

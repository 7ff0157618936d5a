// Stands in for the Entitas library: a pool of entities and the groups that follow them, cached per matcher.
using System.Collections.Generic;

namespace Entitas {
	public class Pool {
		readonly List<Entity> _entities = new List<Entity>();
		readonly Dictionary<IMatcher, Group> _groups = new Dictionary<IMatcher, Group>();
		readonly Dictionary<int, List<Group>> _groupsForIndex = new Dictionary<int, List<Group>>();
		Entity[] _entitiesCache;
		int _creationIndex;

		public Entity CreateEntity() {
			var entity = new Entity(this, _creationIndex++);
			_entities.Add(entity);
			_entitiesCache = null;
			return entity;
		}

		// Components go first, so that groups and the reactive systems that watch them see the entity leave.
		public void DestroyEntity(Entity entity) {
			entity.RemoveAllComponents();
			entity._pool = null;
			_entities.Remove(entity);
			_entitiesCache = null;
		}

		public void DestroyAllEntities() {
			foreach (var entity in GetEntities()) {
				DestroyEntity(entity);
			}
		}

		public Entity[] GetEntities() {
			return _entitiesCache ?? (_entitiesCache = _entities.ToArray());
		}

		public Group GetGroup(IMatcher matcher) {
			Group group;
			if (_groups.TryGetValue(matcher, out group)) {
				return group;
			}
			group = new Group(matcher);
			foreach (var entity in _entities) {
				group.HandleEntitySilently(entity);
			}
			_groups.Add(matcher, group);
			foreach (var index in matcher.indices) {
				List<Group> groups;
				if (!_groupsForIndex.TryGetValue(index, out groups)) {
					_groupsForIndex.Add(index, groups = new List<Group>());
				}
				groups.Add(group);
			}
			return group;
		}

		public void ClearGroups() {
			_groups.Clear();
			_groupsForIndex.Clear();
		}

		// Components are made anew for each add and never reused, so there is no reuse pool to empty.
		public void ClearComponentPools() {
		}

		public void Reset() {
			DestroyAllEntities();
			_creationIndex = 0;
		}

		// Index loops: a handler may create groups while the event runs.
		internal void OnComponentAddedOrRemoved(Entity entity, int index, IComponent component) {
			List<Group> groups;
			if (_groupsForIndex.TryGetValue(index, out groups)) {
				for (int i = 0; i < groups.Count; i++) {
					groups[i].HandleEntity(entity, index, component);
				}
			}
		}

		internal void OnComponentReplaced(Entity entity, int index, IComponent previous, IComponent component) {
			List<Group> groups;
			if (_groupsForIndex.TryGetValue(index, out groups)) {
				for (int i = 0; i < groups.Count; i++) {
					groups[i].UpdateEntity(entity, index, previous, component);
				}
			}
		}
	}
}

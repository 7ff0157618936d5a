// Stands in for the Entitas library: runs a reactive system on the entities its triggers collected since its last run.
using System.Collections.Generic;

namespace Entitas {
	public enum GroupEventType {
		OnEntityAdded,
		OnEntityRemoved
	}

	public struct TriggerOnEvent {
		public IMatcher trigger;
		public GroupEventType eventType;

		public TriggerOnEvent(IMatcher trigger, GroupEventType eventType) {
			this.trigger = trigger;
			this.eventType = eventType;
		}
	}

	public static class TriggerOnEventMatcherExtension {
		public static TriggerOnEvent OnEntityAdded(this IMatcher matcher) {
			return new TriggerOnEvent(matcher, GroupEventType.OnEntityAdded);
		}

		public static TriggerOnEvent OnEntityRemoved(this IMatcher matcher) {
			return new TriggerOnEvent(matcher, GroupEventType.OnEntityRemoved);
		}
	}

	public class ReactiveSystem : IExecuteSystem {
		public readonly IReactiveExecuteSystem subsystem;
		readonly Group[] _groups;
		readonly GroupEventType[] _eventTypes;
		readonly List<Entity> _collected = new List<Entity>();
		readonly HashSet<Entity> _collectedSet = new HashSet<Entity>();
		readonly HashSet<Entity> _collectedOnRemoval = new HashSet<Entity>();
		readonly List<Entity> _buffer = new List<Entity>();

		public ReactiveSystem(Pool pool, IReactiveSystem subSystem) : this(pool, subSystem, new[] { subSystem.trigger }) {
		}

		public ReactiveSystem(Pool pool, IMultiReactiveSystem subSystem) : this(pool, subSystem, subSystem.triggers) {
		}

		/// <summary>
		/// Only the triggers are read: unlike Entitas, no ensure or exclude matchers filter the
		/// collected entities before the subsystem runs.
		/// </summary>
		ReactiveSystem(Pool pool, IReactiveExecuteSystem subSystem, TriggerOnEvent[] triggers) {
			subsystem = subSystem;
			_groups = new Group[triggers.Length];
			_eventTypes = new GroupEventType[triggers.Length];
			for (int i = 0; i < triggers.Length; i++) {
				_groups[i] = pool.GetGroup(triggers[i].trigger);
				_eventTypes[i] = triggers[i].eventType;
			}
			Activate();
		}

		public void Activate() {
			for (int i = 0; i < _groups.Length; i++) {
				if (_eventTypes[i] != GroupEventType.OnEntityRemoved) {
					_groups[i].OnEntityAdded -= CollectAdded;
					_groups[i].OnEntityAdded += CollectAdded;
				}
				if (_eventTypes[i] != GroupEventType.OnEntityAdded) {
					_groups[i].OnEntityRemoved -= CollectRemoved;
					_groups[i].OnEntityRemoved += CollectRemoved;
				}
			}
		}

		public void Clear() {
			_collected.Clear();
			_collectedSet.Clear();
			_collectedOnRemoval.Clear();
		}

		// Entities destroyed since they were collected are dropped, except those collected for leaving a group:
		// destroying an entity is one way to leave it.
		public void Execute() {
			if (_collected.Count == 0) {
				return;
			}
			foreach (var entity in _collected) {
				if (entity._pool != null || _collectedOnRemoval.Contains(entity)) {
					_buffer.Add(entity);
				}
			}
			Clear();
			if (_buffer.Count > 0) {
				subsystem.Execute(_buffer);
				_buffer.Clear();
			}
		}

		void CollectAdded(Group group, Entity entity, int index, IComponent component) {
			if (_collectedSet.Add(entity)) {
				_collected.Add(entity);
			}
		}

		void CollectRemoved(Group group, Entity entity, int index, IComponent component) {
			CollectAdded(group, entity, index, component);
			_collectedOnRemoval.Add(entity);
		}
	}
}

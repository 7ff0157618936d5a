// Generated code, in the Entitas code generator's shape: the Aim component's accessors.

using BrataRen.Bounzy;
using Entitas;
using UnityEngine;

/// <summary>
/// Typed Aim accessors over Entitas's index-based component API; the pool members treat Aim as held
/// by at most one entity.
/// </summary>
public static class AimComponentGeneratedExtension {
	/// <summary>
	/// Each add or replace builds a fresh AimComponent rather than reusing one.
	/// </summary>
	static AimComponent Create(Vector3 newValue) { var c = new AimComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public AimComponent aim { get { return (AimComponent)entity.GetComponent(ComponentIndex<AimComponent>.value); } }
		public Entity AddAim(Vector3 newValue) { return entity.AddComponent(ComponentIndex<AimComponent>.value, Create(newValue)); }
		// Unlike AddAim, this works whether or not the entity already has Aim.
		public Entity ReplaceAim(Vector3 newValue) { return entity.ReplaceComponent(ComponentIndex<AimComponent>.value, Create(newValue)); }
	}

	extension(Pool pool) {
		public Entity aimEntity { get { return pool.GetGroup(GameMatcher.Aim).GetSingleEntity(); } }
		// Null when no entity in the pool holds Aim.
		public AimComponent aim { get { var e = pool.aimEntity; return e == null ? null : e.aim; } }
		public bool hasAim { get { return pool.aimEntity != null; } }
		public Entity SetAim(Vector3 newValue) { return pool.CreateEntity().AddAim(newValue); }
		// Creates a new Aim entity only when none exists, otherwise updates the existing one, so
		// it never adds a second.
		public Entity ReplaceAim(Vector3 newValue) { var e = pool.aimEntity; return e == null ? pool.SetAim(newValue) : e.ReplaceAim(newValue); }
		// Destroys the whole entity holding Aim, not just the component.
		public void RemoveAim() { pool.DestroyEntity(pool.aimEntity); }
	}
}

public partial class GameMatcher {
	static IMatcher _matcherAim;

	public static IMatcher Aim { get { return _matcherAim ?? (_matcherAim = Matcher.AllOf(ComponentIndex<AimComponent>.value)); } }
}

// Generated code, in the Entitas code generator's shape: the HitWave component's accessors.

using BrataRen.Bounzy;
using Entitas;

public static class HitWaveComponentGeneratedExtension {
	static HitWaveComponent Create(int newValue) { var c = new HitWaveComponent(); c.value = newValue; return c; }

	extension(Entity entity) {
		public Entity AddHitWave(int newValue) { return entity.AddComponent(ComponentIndex<HitWaveComponent>.value, Create(newValue)); }
		public Entity ReplaceHitWave(int newValue) { return entity.ReplaceComponent(ComponentIndex<HitWaveComponent>.value, Create(newValue)); }
	}
}

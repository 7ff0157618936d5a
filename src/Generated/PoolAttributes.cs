// Generated code, in the Entitas code generator's shape: one attribute per pool, naming a component's pool.

using Entitas.CodeGenerator;

public class GameAttribute : PoolAttribute {
	public GameAttribute() : base("Game") {
	}
}

public class InputAttribute : PoolAttribute {
	public InputAttribute() : base("Input") {
	}
}

public class CommonAttribute : PoolAttribute {
	public CommonAttribute() : base("Common") {
	}
}

public class MetaAttribute : PoolAttribute {
	public MetaAttribute() : base("Meta") {
	}
}

public class UiAttribute : PoolAttribute {
	public UiAttribute() : base("Ui") {
	}
}

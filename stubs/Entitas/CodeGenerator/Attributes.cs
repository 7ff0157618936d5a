// Stands in for the Entitas code generator's attributes: the pool a component belongs to, and one entity at most.
using System;

namespace Entitas.CodeGenerator {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class PoolAttribute : Attribute {
		public readonly string tag;

		public PoolAttribute(string tag) {
			this.tag = tag;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class SingleEntityAttribute : Attribute {
	}
}

// Stands in for the Entitas library: matchers by component index (all of, any of, none of), equal when their indices are.
using System.Linq;

namespace Entitas {
	public interface IMatcher {
		int[] indices { get; }
		bool Matches(Entity entity);
	}

	public interface ICompoundMatcher : IMatcher {
	}

	public interface INoneOfMatcher : ICompoundMatcher {
	}

	public interface IAnyOfMatcher : INoneOfMatcher {
		INoneOfMatcher NoneOf(params IMatcher[] matchers);
	}

	public interface IAllOfMatcher : IAnyOfMatcher {
		IAnyOfMatcher AnyOf(params IMatcher[] matchers);
	}

	public class Matcher : IAllOfMatcher {
		public int[] indices { get; private set; }
		public int[] allOfIndices { get; private set; }
		public int[] anyOfIndices { get; private set; }
		public int[] noneOfIndices { get; private set; }

		Matcher(int[] allOf, int[] anyOf, int[] noneOf) {
			allOfIndices = allOf;
			anyOfIndices = anyOf;
			noneOfIndices = noneOf;
			indices = allOf.Concat(anyOf).Concat(noneOf).Distinct().OrderBy(i => i).ToArray();
		}

		/// <summary>
		/// Any matcher's indices are merged here, whatever their count, unlike Entitas, which
		/// throws a MatcherException when a matcher passed to AllOf, AnyOf or NoneOf does not have
		/// exactly one index.
		/// </summary>
		static int[] Merge(IMatcher[] matchers) {
			return Distinct(matchers.SelectMany(m => m.indices).ToArray());
		}

		static int[] Distinct(int[] indices) {
			return indices.Distinct().OrderBy(i => i).ToArray();
		}

		public static IAllOfMatcher AllOf(params int[] indices) {
			return new Matcher(Distinct(indices), new int[0], new int[0]);
		}

		public static IAllOfMatcher AllOf(params IMatcher[] matchers) {
			return new Matcher(Merge(matchers), new int[0], new int[0]);
		}

		public static IAnyOfMatcher AnyOf(params IMatcher[] matchers) {
			return new Matcher(new int[0], Merge(matchers), new int[0]);
		}

		IAnyOfMatcher IAllOfMatcher.AnyOf(params IMatcher[] matchers) {
			return new Matcher(allOfIndices, Merge(matchers), noneOfIndices);
		}

		INoneOfMatcher IAnyOfMatcher.NoneOf(params IMatcher[] matchers) {
			return new Matcher(allOfIndices, anyOfIndices, Merge(matchers));
		}

		public bool Matches(Entity entity) {
			return allOfIndices.All(entity.HasComponent)
				&& (anyOfIndices.Length == 0 || anyOfIndices.Any(entity.HasComponent))
				&& !noneOfIndices.Any(entity.HasComponent);
		}

		public override bool Equals(object obj) {
			var other = obj as Matcher;
			return other != null && allOfIndices.SequenceEqual(other.allOfIndices)
				&& anyOfIndices.SequenceEqual(other.anyOfIndices) && noneOfIndices.SequenceEqual(other.noneOfIndices);
		}

		public override int GetHashCode() {
			int hash = 17;
			foreach (var i in allOfIndices) hash = hash * 31 + i;
			foreach (var i in anyOfIndices) hash = hash * 37 + i;
			foreach (var i in noneOfIndices) hash = hash * 41 + i;
			return hash;
		}
	}
}

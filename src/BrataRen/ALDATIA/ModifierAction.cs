/*
 * The names of the two modifier operations, multiply and add, as exact lowercase strings.
 */
using UnityEngine;

namespace BrataRen.ALDATIA
{
	public static class ModifierAction
	{
		public const string MULTIPLY = "multiply";
		public const string ADD = "add";
	}
}

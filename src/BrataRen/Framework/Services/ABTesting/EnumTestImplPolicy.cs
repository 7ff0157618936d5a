/*
 * A/B test implementation policy; WEAK is its only value.
 */
namespace BrataRen.Framework.Services.ABTesting
{
	public enum EnumTestImplPolicy
	{
		WEAK
	}
}

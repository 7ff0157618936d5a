/*
 * A plain pair of integer bounds, with no check between min and max.
 */
namespace BrataRen.Bounzy
{
	public struct Range
	{
		public int min;
		public int max;
	}
}

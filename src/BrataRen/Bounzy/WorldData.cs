/*
 * Wraps the StageData of a world in a single field.
 */
namespace BrataRen.Bounzy
{
	public class WorldData
	{
		public StageData stage;
	}
}

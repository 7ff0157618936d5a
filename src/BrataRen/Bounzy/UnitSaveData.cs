/*
 * The saved form of a unit: its type and its id.
 */
namespace BrataRen.Bounzy
{
	public class UnitSaveData
	{
		public UnitType type;
		public string id;
	}
}

/*
 * Enemy difficulty tiers with implicit values starting at zero.
 */
namespace BrataRen.Bounzy
{
	public enum EnemyDataType
	{
		Easy,
		Normal,
		Hard,

		/// <summary>
		/// Despite its name this is value 3; default(EnemyDataType) is Easy.
		/// </summary>
		Default,
	}
}

/*
 * Tournament states: resume, end or notification; RESUME is the zero default.
 */
namespace BrataRen.ALDATIA
{
	public enum TournamentStatus     
	{
		RESUME,
		END,
		NOTIFICATION
	}
}

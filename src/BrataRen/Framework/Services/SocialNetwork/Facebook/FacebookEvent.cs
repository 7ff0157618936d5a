/*
 * Facebook events: login, logout and score update; LOGGED_IN is zero.
 */
namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
	public enum FacebookEvent
	{
		LOGGED_IN,
		LOGGED_OUT,

		SCORE_UPDATE
	}
}

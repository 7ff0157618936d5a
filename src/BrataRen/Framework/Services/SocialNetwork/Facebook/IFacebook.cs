/*
 * Facebook provider contract built from small score and picture interfaces, so code needing only
 * fbScore or fbPicture can depend on those alone. It also covers initialization, login and logout,
 * the current user and friends, event listeners, score updates, the access token, friend refresh,
 * app requests and app invites.
 */
using Facebook.Unity;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
	public interface   IFacebookScores
	{
		ScoreImplementation fbScore {
			get;
			set;
		}
	}

	public interface   IFacebookPictures
	{
		PictureImplementation fbPicture {
			get;
			set;
		}
	}

	public interface IFacebook: IProvider, IFacebookScores, IFacebookPictures
	{
		void Initialize();
		
		void Login(System.Action success, System.Action<bool> failure );
		void Logout(System.Action success, System.Action failure);
		
		bool IsLoggedIn();
		
		FBUser GetMe();

		FBUser GetFriend(string id);
		FBUser[] GetFriends();

		void AddListener( FacebookEvent anEvent, System.Action listener );
		void RemoveListener( FacebookEvent anEvent, System.Action listener );

		void UpdateFBScore();
		string GetCurrentAccessToken();

		void RefreshFriends();

		/// <summary>
		/// Every parameter after message is optional and defaults to null.
		/// </summary>
		void SendAppRequest(string message, string[] friendIds = null, object payload = null, object[] filters = null, string[] excludeIds = null, System.Action<string[]> onComplete = null, System.Action onFail = null);
		void SendAppInvite(string appLinkUrl, string previewImageUrl, FacebookDelegate<IAppInviteResult> callback = null);
	}
}

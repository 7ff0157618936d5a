/*
 * Social contract for the backend, with friend-list and filter enums, connection, friend lists,
 * app and game invites, push registration, invite-list requests and message dismissal, where
 * received invites are pushed through OnInviteReceived. ISocialUser describes one user, and every
 * field on it is settable.
 */
using System;
using System.Collections.Generic;
using BrataRen.Framework.Services.GameBackend.Social.Message;

namespace BrataRen.Framework.Services.GameBackend.Social {
	public enum FriendListType 
	{
		GAME,
		INVITE
	}

	public enum FilterType
	{
		ALL,
		APP_USERS,
		NON_APP_USERS
	}

	public interface ISocial {
		event Action< ISocialMessage > OnInviteReceived;

		bool isConnected { get; }

		void Connect( Action< ISocialUser > onSuccess, Action< GameBackendServiceException > onFail);

		void RequestGameFriendList(Action<ISocialUser[]> onSuccess, Action<GameBackendServiceException> onFail);
		
		/// <summary>
		/// Every callback on this and the next two methods defaults to null, so implementations
		/// must tolerate missing handlers.
		/// </summary>
		void AppInvite( Dictionary< string, object > options = null, Action< string[] > onComplete = null, Action< GameBackendServiceException > onFail = null);
		void GameInvite( string roomName, string [] playerIds, Action<string, string[], string[]> onComplete = null, Action< GameBackendServiceException > onFail = null); 
		
		void RegisterForPush(string pushToken, Action onComplete = null, Action<GameBackendServiceException> onFail = null);
		
		void RequestInviteList();
		void RequestInviteList(int gameInvitationExpireDuration);
		
		void DismissMessage(string messageId);
		/// <summary>
		/// Batch form of DismissMessage that takes an array of ids.
		/// </summary>
		void DismissMessageList(string[] messageIds);
	}

	public interface ISocialUser {
		string id{get;set;}
		bool isOnline{get;set;}
		string name{get;set;}
		string profilePicture{get;set;}
		bool isInviteUser{ get; set; }
	}

}

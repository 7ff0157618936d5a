/*
 * Two string keys for the Facebook adapter service, its context name and a detailed-profile flag,
 * which code reading them must match exactly.
 */
using UnityEngine;

using BrataRen.Framework.Services;

using BrataRen.Framework;
using BrataRen.Framework.Services.Facebook;
using BrataRen.Framework.Services.GameBackend;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
	public static class FacebookAdapterServiceConsts
	{
		public const string CONTEXT_NAME = "FacebookAdapterService";
		public const string FACEBOOK_DETAILED_PROFILE_FLAG = "FacebookDetailedProfileFlag";
	}
}

using UnityEngine;

namespace BrataRen.Framework.Services.DataPolicy
{
	// The user's consent, kept in PlayerPrefs so the next boot reports it again.
	public class GDPRManager
	{
		private const string CONSENT_KEY = "gdpr-consent-status";

		public ConsentStatus ConsentStatus
		{
			get { return (ConsentStatus)PlayerPrefs.GetInt(CONSENT_KEY, (int)ConsentStatus.UNKNOWN); }
		}

		public void GrantConsent()
		{
			SetConsent(ConsentStatus.ACCEPT);
		}

		public void RevokeConsent()
		{
			SetConsent(ConsentStatus.DENY);
		}

		private void SetConsent(ConsentStatus status)
		{
			PlayerPrefs.SetInt(CONSENT_KEY, (int)status);
			PlayerPrefs.Save();
		}
	}
}

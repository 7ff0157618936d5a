// Stand-in for the consent (GDPR) SDK: no consent dialog is shown; the boot reports the consent given before, UNKNOWN if none.
using System.Collections.Generic;
using BrataRen.Framework.Core.EventSystem;
using UnityEngine;

namespace BrataRen.Framework.Services.DataPolicy
{
	public class GDPRClientService : IGDPRClientService
	{
		public const string BOOT_COMPLETE_EVENT = "gdpr-boot-complete";
		public const string PAYLOAD_CONSENT_STATUS = "gdpr-boot-complete-payload-concent-status";

		internal void Boot()
		{
			EventDispatcher.DispatchEvent(BOOT_COMPLETE_EVENT, new Dictionary<string, object> { { PAYLOAD_CONSENT_STATUS, new GDPRManager().ConsentStatus } });
		}

		// The value the time scale returns to when the consent popup closes; with no popup there is
		// nothing to roll back.
		public void OverrideRollbackTimeScaleValue(float value)
		{
		}

		public void ShowPrivacyPolicySettings()
		{
			Debug.Log("Privacy policy settings: consent " + new GDPRManager().ConsentStatus);
		}
	}
}

/*
 * Privacy service contract: show the privacy policy settings and override a float value.
 */
namespace BrataRen.Framework.Services.DataPolicy
{
	public interface IGDPRClientService : IService
	{
		void OverrideRollbackTimeScaleValue(float value);
		void ShowPrivacyPolicySettings();
	}
}

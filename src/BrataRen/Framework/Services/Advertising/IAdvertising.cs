/*
 * Ad service contract: register an analytics provider and hide banners.
 */
using BrataRen.Framework.Services.Analytics;

namespace BrataRen.Framework.Services.Advertising
{
	public interface IAdvertising : IService
	{
		void RegisterProvider(IAnalytics analytics);
		void HideBanner();
	}
}

// Stand-in for the instruments SDK: registered at boot; the code calls nothing on it.
namespace BrataRen.Framework.Services.InstrumentsSDK
{
	public class InstrumentsSDKService : IInstrumentsSDKService
	{
	}
}

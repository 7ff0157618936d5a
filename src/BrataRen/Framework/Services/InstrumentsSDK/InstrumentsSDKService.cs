namespace BrataRen.Framework.Services.InstrumentsSDK
{
	// Registered at boot; the code calls nothing on it.
	public class InstrumentsSDKService : IInstrumentsSDKService
	{
	}
}

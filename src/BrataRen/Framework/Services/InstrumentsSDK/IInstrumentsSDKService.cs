/*
 * Empty service marker for the instruments SDK; it adds no members.
 */
namespace BrataRen.Framework.Services.InstrumentsSDK
{
	public interface IInstrumentsSDKService : IService
	{
	}
}

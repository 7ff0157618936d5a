/*
 * A store operation: Execute starts it, and Destroy releases what it set up.
 */
namespace BrataRen.Framework.Services.StoreSystem
{
	public interface IStoreRequest
	{
		void Execute();
		void Destroy();
	}
}

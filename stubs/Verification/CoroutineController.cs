// Stand-in for the receipt verification library's coroutine runner, which the verifier is handed.
namespace BrataRen.Framework.Services.Verification
{
	public static class CoroutineController
	{
		// Runs the verifier's coroutines; the stand-in verifier (VerifierFactory) needs none.
		public class CoroutineContollerImpl
		{
		}
	}
}

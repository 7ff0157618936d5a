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

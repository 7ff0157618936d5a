namespace BrataRen.Framework.Services.ABTesting
{
	// Only IABTesting names it; nothing reads a member.
	public struct GABTest
	{
	}
}

namespace BrataRen.Framework.Services.DataPolicy
{
	// UNKNOWN until the user has answered.
	public enum ConsentStatus
	{
		UNKNOWN,
		ACCEPT,
		DENY
	}
}

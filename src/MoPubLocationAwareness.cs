/// <summary>
/// Location awareness modes: truncated, disabled or normal; TRUNCATED is zero.
/// </summary>
public enum MoPubLocationAwareness
{
	TRUNCATED,
	DISABLED,
	NORMAL
}

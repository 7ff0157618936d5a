public class OfferStatus
{
	public bool isActive;
	// Unix time in seconds when the offer ends; 0 while it has not started.
	public long endTime;
}

using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.TimeService;

// A limited-time offer starts when it is first asked for with start set, and runs for
// OFFER_DURATION; at the end "<offer>_offer_expired" is set in the DB.
public class OfferProvider : IService
{
	public const string OFFER_STARTER_PACK = "starter_pack";

	private const long OFFER_DURATION = 24 * 3600;

	public OfferStatus GetOfferStatus(string offerId, bool start)
	{
		var db = ServiceLocator.Instance.GetService<IPersistencyService>();
		long now = ServiceLocator.Instance.GetService<ServerTime>().GetTimestamp();
		string startKey = offerId + "_offer_start";
		string expiredKey = offerId + "_offer_expired";
		if (start && db.GetString(startKey, string.Empty) == string.Empty)
		{
			db.SetString(startKey, now.ToString());
		}

		var status = new OfferStatus();
		string started = db.GetString(startKey, string.Empty);
		if (started != string.Empty)
		{
			status.endTime = long.Parse(started) + OFFER_DURATION;
			status.isActive = now < status.endTime;
			if (!status.isActive && !db.GetBool(expiredKey, false))
			{
				db.SetBool(expiredKey, true);
			}
		}
		return status;
	}
}

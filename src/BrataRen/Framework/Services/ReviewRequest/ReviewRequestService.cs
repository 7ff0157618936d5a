// Stand-in for the store's review dialog: the player is asked once, on reaching stage Constants.REVIEW_REQUEST_LEVEL, and the request is logged.
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Database;
using UnityEngine;

public class ReviewRequestService : IReviewRequestService
{
	private const string ASKED_KEY = "review_requested";

	private IPersistencyService db
	{
		get { return ServiceLocator.Instance.GetService<IPersistencyService>(); }
	}

	public bool ShouldAskForReview()
	{
		return PlayerUtils.GetCurrentStage() >= Constants.REVIEW_REQUEST_LEVEL && !db.GetBool(ASKED_KEY, false);
	}

	// No store to rate in here: the request is logged.
	public void AskForReview()
	{
		db.SetBool(ASKED_KEY, true);
		Debug.Log("Review requested");
	}
}

/*
 * Review prompt service: decides whether to ask, then asks.
 */
using BrataRen.Framework.Services;

public interface IReviewRequestService : IService
{
	bool ShouldAskForReview();
	void AskForReview();
}

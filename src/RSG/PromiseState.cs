namespace RSG
{
	/// <summary>
	/// Promise state.
	/// </summary>
	public enum PromiseState
	{
		/// <summary>
		/// The promise is in this state when it's still waiting for it's
		/// asynchronous operation to finish.
		/// </summary>
		Pending,

		/// <summary>
		/// The promise is in this state once it has been rejected.
		/// </summary>
		Rejected,

		/// <summary>
		/// The promise is in this state once it has been resolved.
		/// </summary>
		Resolved
	}
}

namespace RSG
{
	/// <summary>
	/// A holder for reject action and it's IRejectable promise.
	/// </summary>
	public struct RejectHandler
	{
		/// <summary>
		/// The callback.
		/// </summary>
		public System.Action<System.Exception> callback;
		/// <summary>
		/// The rejectable.
		/// </summary>
		public IRejectable rejectable;
	}
}

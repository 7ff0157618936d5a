namespace RSG
{
	/// <summary>
	/// Promise info.
	/// 
	/// Used to help with cross-referencing promises in debug/log info.
	/// </summary>
	public interface IPromiseInfo
	{
		/// <summary>
		/// Unique integer for each promise instance.
		/// </summary>
		/// <value>The identifier.</value>
		int Id { get; }

		/// <summary>
		/// The name given to the promise, if any.
		/// </summary>
		string Name { get; }
	}
}

namespace RSG
{
	/// <summary>
	/// A pending promise is a private promise that holds
	/// a reference to a promise and exposes the API necessary
	/// to resolve the promise. Usually this will be backing
	/// some asynchronous process.
	/// 
	/// This has been split up from IPromise in order to
	/// work around some platform compiling issues.
	/// </summary>
	public interface IPendingPromise : IRejectable
	{
		/// <summary>
		/// Resolve this promise.
		/// </summary>
		void Resolve();
	}

	/// <summary>
	/// A pending promise is a private promise that holds
	/// a reference to a promise and exposes the API necessary
	/// to resolve the promise. Usually this will be backing
	/// some asynchronous process.
	/// 
	/// This has been split up from IPromise in order to
	/// work around some platform compiling issues.
	/// </summary>
	/// <typeparam name="PromisedT"></typeparam>
	public interface IPendingPromise<PromisedT> : IRejectable
	{
		/// <summary>
		/// Resolve this promise with the specified value.
		/// </summary>
		/// <param name="value">Value.</param>
		void Resolve(PromisedT value);
	}
}

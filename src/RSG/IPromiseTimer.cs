using System;

namespace RSG
{
	/// <summary>
	/// Promise timer. Used to implement time-based
	/// operations on promises.
	/// </summary>
	public interface IPromiseTimer
	{
		/// <summary>
		/// Wait for the specified number of seconds.
		/// </summary>
		/// <param name="seconds">Seconds.</param>
		IPromise WaitFor (float seconds);

		/// <summary>
		/// Waits until the specified predicate returns true.
		/// </summary>
		/// <returns>A promise that resolves when the predicate succeeds.</returns>
		/// <param name="predicate">Predicate.</param>
		IPromise WaitUntil(Func<TimeData, bool> predicate);

		/// <summary>
		/// Wait while the specified predicate returns true.
		/// </summary>
		/// <returns>A promise that resolves when the predicate fails.</returns>
		/// <param name="predicate">Predicate.</param>
		IPromise WaitWhile(Func<TimeData, bool> predicate);

		/// <summary>
		/// To be called every frame to update internal time data
		/// and call predicates where needed.
		/// </summary>
		/// <param name="deltaTime">Delta in floating point seconds.</param>
		void Update (float deltaTime);
	}
}

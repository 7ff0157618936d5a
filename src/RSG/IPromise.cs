using System;
using System.Collections.Generic;

namespace RSG
{
	/// <summary>
	/// Promise.
	/// </summary>
	public interface IPromise<PromisedT>
	{
		/// <summary>
		/// Name the specified promise, useful for debugging.
		/// </summary>
		/// <param name="name">Name.</param>
		IPromise<PromisedT> WithName(string name);

		/// <summary>
		/// Add a resolved callback and rejected handler the promise that is
		/// executed when the promise is resolved or rejected. This method add the
		/// callback to the end of the promise chain and returns void.
		/// </summary>
		/// <param name="onResolved">Resolved callback.</param>
		/// <param name="onRejected">Rejected handler.</param>
		void Done(Action<PromisedT> onResolved, Action<Exception> onRejected);

		/// <summary>
		/// Add a resolved callback to the promise to the promise that is
		/// executed when the promise is resolved. This is shorthand for Done(onResolved, null)
		/// </summary>
		/// <param name="onResolved">Resolved callback.</param>
		void Done(Action<PromisedT> onResolved);

		/// <summary>
		/// Complete the promise chain without adding any callbacks.
		/// </summary>
		void Done();

		/// <summary>
		/// Add a rejection handler for this promise.
		/// </summary>
		/// <param name="onRejected">On rejected.</param>
		IPromise<PromisedT> Catch(Action<Exception> onRejected);

		/// <summary>
		/// Add a resolved callback that chains a value promise (optionally converting to a different value type of the returned promise).
		/// </summary>
		/// <param name="onResolved">Chained resolved callback.</param>
		/// <typeparam name="ConvertedT">Type of the resolved promise.</typeparam>
		IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved);

		/// <summary>
		/// Add a resolved callback that chains a non-value promise.
		/// </summary>
		/// <returns>The next promise in the chain.</returns>
		/// <param name="onResolved">Chained resolve callback.</param>
		IPromise Then(Func<PromisedT, IPromise> onResolved);

		/// <summary>
		/// Add a resolved callback that chains a non-value promise.
		/// </summary>
		/// <returns>The next promise in the chain.</returns>
		/// <param name="onResolved">Chained resolve callback.</param>
		/// NOTE: This actually wouldn't need to return a Promise because we are
		/// NOTE: casting it to the same type, but that makes this interface incompatible
		/// NOTE: with the normal Then(Func<IPromise>).
		IPromise<PromisedT> Then(Action<PromisedT> onResolved);

		/// <summary>
		/// Add a resolved callback that chains a value promise (optionally converting to a different value type of the returned promise),
		/// and a rejection handler for the chained promise.
		/// </summary>
		/// <param name="onResolved">Chained resolved callback.</param>
		/// <typeparam name="ConvertedT">Type of the resolved promise.</typeparam>
		IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Action<Exception> onRejected);

		/// <summary>
		/// Add a resolved callback that chains a non-value promise
		/// and a rejection handler for the chained promise.
		/// </summary>
		/// <param name="onResolved">Chained resolved callback.</param>
		/// <param name="onRejected">Chained rejected callback.</param>
		IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected);

		/// <summary>
		/// Add a resolved callback that chains a value promise and a rejection handler
		/// for the chained promise.
		/// </summary>
		/// <param name="onResolved">On resolved.</param>
		/// <param name="onRejected">Chained rejected callback.</param>
		/// NOTE: This actually wouldn't need to return a Promise because we are
		/// NOTE: casting it to the same type, but that makes this interface incompatible
		/// NOTE: with the normal Then(Func<IPromise>).
		IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected);

		/// <summary>
		/// Add a resolved callback that transforms the promised value
		/// into a value of another type.
		/// </summary>
		/// <param name="transform">A function that takes the current value and returns a transformed value.</param>
		IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);

		/// <summary>
		/// Transforms a Promise's value from one type to another.
		/// Alternatively, you can use Then with a onResolved callback that
		/// returns a value.
		/// </summary>
		/// <returns>A promise for the transformed value.</returns>
		/// <param name="transform">A function that takes the current value and returns a transformed value.</param>
		[Obsolete("Use Then instead")]
		IPromise<ConvertedT> Transform<ConvertedT>(Func<PromisedT, ConvertedT> transform);

		/// <summary>
		/// Add a resolved callback that returns multiple promises and chains a promise
		/// that resolves with an IEnumerable containing each of the resolved values
		/// of the promises.
		/// </summary>
		/// <typeparam name="ConvertedT">Type of the resolved promise.</typeparam>
		/// <param name="chain">Chain.</param>
		IPromise<IEnumerable<ConvertedT>> ThenAll <ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain);

		/// <summary>
		/// Add a resolved callback that returns multiple promises and chains a promise
		/// that resolves when all promises are resolved.
		/// </summary>
		/// <param name="chain">The result of the callback.</param>
		IPromise ThenAll (Func<PromisedT, IEnumerable<IPromise>> chain);

		/// <summary>
		/// Add a resolved callback that returns multiple promises and chains a promise
		/// that resolves with the value of the first promise that resolves.
		/// </summary>
		/// <typeparam name="ConvertedT">Type of the resolved promise.</typeparam>
		/// <param name="chain">Chain.</param>
		IPromise<ConvertedT> ThenRace<ConvertedT> (Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain);

		/// <summary>
		/// Add a resolved callack that returns multiple promises and chains a promise
		/// that resolves with the value of the first promise to resolve.
		/// </summary>
		/// <param name="chain">The result of the callback.</param>
		IPromise ThenRace (Func<PromisedT, IEnumerable<IPromise>> chain);
	}
}

namespace RSG
{
	/// <summary>
	/// A struct, so each predicate gets a copy that later Update calls do not change.
	/// </summary>
	public struct TimeData
	{
		/// <summary>
		/// Timer timestamp in seconds since the start of the game,
		/// according to the delta time passed into the timer's Update()
		/// method each frame.
		/// </summary>
		public float elapsedTime;

		/// <summary>
		/// The delta time that was passed to the Update method
		/// of the timer this was captured from.
		/// </summary>
		public float deltaTime;
	}
}

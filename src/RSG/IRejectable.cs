using System;

namespace RSG
{
	/// <summary>
	/// Rejectable.
	/// </summary>
	public interface IRejectable
	{
		/// <summary>
		/// Reject the specified ex.
		/// </summary>
		/// <param name="ex">Ex.</param>
		void Reject(Exception ex);
	}
}

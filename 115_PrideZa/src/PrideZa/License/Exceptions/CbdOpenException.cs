using System;

namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// Thrown when the licence service refuses: no seat was reserved for this program.
	/// </summary>
	public class CbdOpenException : Exception
	{
		public CbdOpenException(string message) : base(message)
		{
		}
	}
}

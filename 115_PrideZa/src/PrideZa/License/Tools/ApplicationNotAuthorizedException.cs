using System;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Represents the exception thrown when the application is not authorized.
	/// </summary>
	public class ApplicationNotAuthorizedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationNotAuthorizedException"/> class
		/// </summary>
		/// <param name="message"></param>
		public ApplicationNotAuthorizedException(string message) : base(message)
		{
		}
	}
}

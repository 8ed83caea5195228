using System;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// Represents the exception thrown when the application is not configured correctly
	/// </summary>
	public class WrongConfigurationException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WrongConfigurationException"/> class
		/// </summary>
		/// <param name="mesage">Message</param>
		public WrongConfigurationException(string mesage) : base(mesage)
		{
		}
	}
}

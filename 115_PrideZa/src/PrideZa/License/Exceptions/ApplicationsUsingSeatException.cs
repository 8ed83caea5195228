using System;
using System.Collections.Generic;

namespace PrideZa.License.Exceptions
{
	/// <summary>
	/// Thrown when the seat is to be released while other applications still use it.
	/// </summary>
	public class ApplicationsUsingSeatException : Exception
	{
		public ApplicationsUsingSeatException(IEnumerable<string> applications)
			: base("The seat is used by: " + string.Join(", ", applications))
		{
		}
	}
}

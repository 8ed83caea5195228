/*
 * Exception subclass whose three constructors only pass a message and an inner exception on to
 * Exception.
 */
namespace PrideZa.Services
{
	using System;

	public class InvalidInputException : Exception
	{
		public InvalidInputException(string message) : base(message)
		{
		}

		public InvalidInputException()
		{
		}

		public InvalidInputException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}

using System;

namespace SyneLin.OpenModel
{
	public class InvalidConnectionInputException : Exception
	{
		public InvalidConnectionInputException(string message) : base(message) { }
	}
}

using System;

namespace SyneLin.OpenModel
{
	public class CodingErrorException : Exception
	{
		public CodingErrorException() : base("Coding error in the open model") { }
	}
}

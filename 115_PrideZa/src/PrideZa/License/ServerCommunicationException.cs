using System;

namespace PrideZa.License
{
	/// <summary>
	/// The licence server answered with nothing usable (a null body, no feature list).
	/// </summary>
	public class ServerCommunicationException : Exception
	{
		public ServerCommunicationException(string message) : base(message)
		{
		}
	}
}

using System;

namespace SyneLin.Connections
{
	/// <summary>
	/// Thrown where the connection builder refuses its input, such as a template whose topology
	/// does not match the connection's.
	/// </summary>
	public class ConnectionCoreException : Exception
	{
		public ConnectionCoreException(string message)
			: base(message)
		{
		}
	}
}

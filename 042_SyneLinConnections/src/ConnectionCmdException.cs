/*
 * Exception type with no state of its own; each of its three constructors passes any message and
 * inner exception straight to the base Exception.
 */
using System;
using System.Runtime.CompilerServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public class ConnectionCmdException : Exception
	{
		public ConnectionCmdException()
		{
		}

		public ConnectionCmdException(string msg)
			: base(msg)
		{
		}

		public ConnectionCmdException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

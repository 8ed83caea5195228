/*
 * Exception type holding no extra data, so a catch handler can tell this case apart only by its
 * type, message and any inner exception.
 */
using System;
using System.Runtime.CompilerServices;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{
	public class NotActiveBeamException : Exception
	{
		public NotActiveBeamException()
		{
		}

		public NotActiveBeamException(string msg)
			: base(msg)
		{
		}

		public NotActiveBeamException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

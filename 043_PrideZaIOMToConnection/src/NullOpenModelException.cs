/*
 * Exception raised when an import or update is called without an open model.
 */
namespace PrideZa.IOMToConnection;

using System;

public class NullOpenModelException : Exception
{
	public NullOpenModelException(string message)
	: base(message)
	{
	}

	public NullOpenModelException() { }
}

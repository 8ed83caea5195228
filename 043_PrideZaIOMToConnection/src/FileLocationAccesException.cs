/*
 * Exception raised when the output file's directory cannot be written, optionally wrapping an
 * inner exception.
 */
namespace PrideZa.IOMToConnection;

using System;

public class FileLocationAccesException : Exception
{
	public FileLocationAccesException(string message)
	: base(message)
	{
	}

	public FileLocationAccesException() { }

	public FileLocationAccesException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}

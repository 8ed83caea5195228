using System;

namespace SyneLin.WsLib
{
	/// <summary>
	/// The error of a value that an item could not take, for those who show it.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		public ExceptionEventArgs(Exception exception)
		{
			this.Exception = exception;
		}

		public Exception Exception { get; }
	}
}

using System;
using System.IO;
using System.Threading;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// File helpers of the programs' starts.
	/// </summary>
	public static class UtilsFileIO
	{
		private static readonly TimeSpan DeleteTimeout = TimeSpan.FromSeconds(5);

		/// <summary>
		/// Deletes the directory with all it holds; while a file in it is still held (by a program
		/// that is ending), it tries again until the timeout, then gives up with the last failure.
		/// </summary>
		public static void DirectoryDeleteWithWaitTimeout(string directory)
		{
			DateTime end = DateTime.UtcNow + DeleteTimeout;
			while (true)
			{
				try
				{
					Directory.Delete(directory, true);
					return;
				}
				catch (IOException) when (DateTime.UtcNow < end)
				{
				}
				catch (UnauthorizedAccessException) when (DateTime.UtcNow < end)
				{
				}

				Thread.Sleep(100);
			}
		}
	}
}

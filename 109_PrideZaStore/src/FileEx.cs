using System;
using System.IO;

namespace PrideZa.Store
{
	/// <summary>File helpers that System.IO lacks.</summary>
	public static class FileEx
	{
		/// <summary>Sets the file's last write time to now (as touch does); a missing file is made empty.</summary>
		public static void Touch(string path)
		{
			if (!File.Exists(path))
			{
				File.Create(path).Dispose();
			}
			File.SetLastWriteTimeUtc(path, DateTime.UtcNow);
		}
	}
}

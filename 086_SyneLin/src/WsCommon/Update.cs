using System.IO;
using System.Reflection;

namespace SyneLin.WsCommon
{
	/// <summary>
	/// The program's version and update channel, as its diagnostics and the update check report
	/// them, and the folder the update check caches its downloaded files in.
	/// </summary>
	public static class Update
	{
		/// <summary>The version of the running program (its entry assembly, else this library).</summary>
		public static string CurrentVersion_MainApplicationVersion => (Assembly.GetEntryAssembly() ?? typeof(Update).Assembly).GetName().Version.ToString();

		/// <summary>The channel the program's updates come from (its download folder is named after it).</summary>
		public static string Channel => "Release";

		public static string CacheFilesFolder { get; private set; }

		/// <summary>Keeps the update cache in the product folder's UpdateCache folder (created when missing).</summary>
		public static void InitCacheFilesStorage(string productDirectory)
		{
			CacheFilesFolder = Path.Combine(productDirectory, "UpdateCache");
			Directory.CreateDirectory(CacheFilesFolder);
		}
	}
}

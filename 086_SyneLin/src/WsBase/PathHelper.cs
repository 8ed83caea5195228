using System.Runtime.InteropServices;
using System.Text;

namespace SyneLin.WsBase
{
	/// <summary>
	/// A thin wrapper over the Win32 private profile functions for one file path.
	/// </summary>
	internal class PathHelper
	{
		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		private static extern long ResolveView(string section, string key, string value, string filePath);

		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		private static extern int ResolveView(string section, string key, string defaultValue, StringBuilder returnedValue, int size, string filePath);

		internal string childReason;

		internal PathHelper(string filePath)
		{
			this.childReason = filePath;
		}

		internal void ResolveView(string section, string key, string value)
		{
			ResolveView(section, key, value, this.childReason);
		}

		internal string ResolveView(string section, string key)
		{
			StringBuilder stringBuilder = new StringBuilder(255);
			// A missing key reads as an empty string. Values are cut to 254 characters.
			ResolveView(section, key, "", stringBuilder, 255, this.childReason);
			return stringBuilder.ToString();
		}
	}
}

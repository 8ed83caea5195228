/*
 * Reads and writes values in a Windows INI-style profile file through kernel32's profile
 * functions, using the path given to the constructor for every call.
 */
using System.Runtime.InteropServices;
using System.Text;
#pragma warning disable 1591
namespace GALVENO.SteelServiceOne
{
	internal class StreamManager
	{
		[DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);

		[DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder result, int size, string filePath);

		internal string nameToken = string.Empty;

		internal StreamManager(string filePath)
		{
			this.nameToken = filePath;
		}

		/// <summary>
		/// Stores value under section and key, and the Windows call creates the file, section or
		/// key if any of them is absent.
		/// </summary>
		internal void SortBitmap(string section, string key, string value)
		{
            _ = WritePrivateProfileString(section, key, value, this.nameToken);
        }

		internal string SortBitmap(string section, string key)
		{
			// Reads at most 255 characters. A missing key yields the empty default, and a longer
			// value is truncated by GetPrivateProfileString.
			StringBuilder result = StubSerializer.ClonePane(255);
			int length = GetPrivateProfileString(section, key, string.Empty, result, 255, this.nameToken);
			return PluginOptions.ClonePane(result);
		}
	}
}

using System.Reflection;
using Microsoft.Win32;

namespace SyneLin.WsCommon
{
	/// <summary>
	/// Registers the running program for the user: its path and version under
	/// HKCU\Software\PrideZa\(program name), where the suite's other programs find it.
	/// </summary>
	public static class UserRegistryOT2SE
	{
		public static void UpdateSettings()
		{
			Assembly program = Assembly.GetEntryAssembly() ?? typeof(UserRegistryOT2SE).Assembly;
			using RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\PrideZa\" + program.GetName().Name);
			key.SetValue("Path", program.Location);
			key.SetValue("Version", program.GetName().Version.ToString());
		}
	}
}

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using PrideZa.License.Tools;

namespace Licensing
{
	/// <summary>
	/// Runs the licensing program (License.exe beside this assembly) in the given mode and waits
	/// until it ends; a run that fails ends in an exception.
	/// </summary>
	internal class LicenseAppRunner : ILicenseAppRunner
	{
		public void RunLicenseProcess(LicenseRunMode runMode)
		{
			string directory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
			var startInfo = new ProcessStartInfo
			{
				FileName = Path.Combine(directory, "License.exe"),
				Arguments = runMode.ToString(),
				UseShellExecute = false,
			};

			using (Process process = Process.Start(startInfo))
			{
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new Exception($"The licensing program ({runMode}) ended with exit code {process.ExitCode}.");
				}
			}
		}
	}
}

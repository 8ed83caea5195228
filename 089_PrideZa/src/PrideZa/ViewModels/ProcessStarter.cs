using System.Diagnostics;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// Runs a module's program as administrator, under the name the launcher's section view model
	/// gives it: <see cref="ProcessHelper.RunProcessAsAdmin"/>.
	/// </summary>
	internal static class ProcessStarter
	{
		internal static void RunAsAdminDotNet(ProcessStartInfo processStartInfo)
		{
			ProcessHelper.RunProcessAsAdmin(processStartInfo.FileName, processStartInfo.Arguments);
		}
	}
}

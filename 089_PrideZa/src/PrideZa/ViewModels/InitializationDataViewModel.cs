using System.Diagnostics;

namespace PrideZa.ViewModels
{
	/// <summary>
	/// The start of a module's program under the name the launcher's section view model gives it:
	/// <see cref="ProcessHelper.CreateProcessInfo"/>.
	/// </summary>
	internal static class InitializationDataViewModel
	{
		/// <summary>The start info of the module's program with the arguments; null where the module has no program.</summary>
		internal static ProcessStartInfo GetProcessInfo(Module module, string args = null)
		{
			return ProcessHelper.CreateProcessInfo(module, args);
		}
	}
}

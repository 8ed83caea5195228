using System.Windows;

namespace GALVENO.UI.Common.Constant
{
	/// <summary>
	/// Options the programs set at their start.
	/// </summary>
	public static class GlobalOptions
	{
		/// <summary>A failure while the dispatcher processes a request throws, so that it is handled and logged.</summary>
		public const BaseCompatibilityPreferences.HandleDispatcherRequestProcessingFailureOptions HandleDispatcherRequestProcessingFailure = BaseCompatibilityPreferences.HandleDispatcherRequestProcessingFailureOptions.Throw;
	}
}

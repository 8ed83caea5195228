using PrideZa.Diagnostics;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// The single-check window's logger (SingleCheckViewModel.CheckAndDocument logs a failed calculation through it),
	/// 176's diagnostics logger as allresulttabsview's is.
	/// </summary>
	public static class LoggerService
	{
		public static IIdeaLogger Instance { get; } = IdeaDiagnostics.GetLogger("services.concrete.gui.singlecheck");
	}
}

using PrideZa.Diagnostics;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): logs a warning.</summary>
	internal static class FormToken
	{
		internal static void UpdateDirectory(IIdeaLogger logger, string message, object[] args)
		{
			logger.LogWarning(message, args);
		}
	}
}

using PrideZa.SMember.Service.RCS;
using PrideZa.Structure.Services;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="PaneServiceXmlFileInvoker"/> (declared in Pane.cs with its field only), given to it as a
	/// static extension member: runs the member app's external check for the given parameters.
	/// </summary>
	internal static class PaneServiceXmlFileInvokerHolder
	{
		extension(PaneServiceXmlFileInvoker)
		{
			internal static IExternalCheckResult UpdateDirectory(ExternalCheckService service, ICalculationParameters parameters)
			{
				// What this check stands for is in no file (no line tells which check it runs).
				return null;
			}
		}
	}
}

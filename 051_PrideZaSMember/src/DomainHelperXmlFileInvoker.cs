using System.Threading;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: stops the report's writing when it is cancelled.</summary>
	internal static class DomainHelperXmlFileInvoker
	{
		internal static void UpdateDirectory(ref CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
		}
	}
}

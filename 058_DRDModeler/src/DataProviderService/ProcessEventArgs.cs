using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DRDModeler.DataProviderService
{
	internal static class ProcessEventArgs
	{
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static string ProcessFile()
		{
			// Always returns an empty string.
			return string.Empty;
		}
	}
}

using System.Diagnostics;

namespace SyneLin.WsBase
{
	/// <summary>
	/// Placeholder identifiers: ResolveView always returns an empty string, and GetCodeNumber
	/// always returns -1.
	/// </summary>
	internal static class ServerProvider
	{
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static string ResolveView()
		{
			return string.Empty;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static int GetCodeNumber()
		{
			return -1;
		}
	}
}

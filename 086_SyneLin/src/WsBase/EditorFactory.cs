using System.Diagnostics;

namespace SyneLin.WsBase
{
	/// <summary>
	/// Placeholder identifier: ResolveView always returns an empty string.
	/// </summary>
	internal static class EditorFactory
	{
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static string ResolveView()
		{
			return string.Empty;
		}
	}
}

/*
 * Declares a sealed internal class exposing only a static read-only Instance field.
 */
using System.Diagnostics.CodeAnalysis;
using CI.Common;

namespace SyneLin.WsBase
{
	internal sealed class ToolbarContext {
		internal static readonly ToolbarContext Instance;
	}
}

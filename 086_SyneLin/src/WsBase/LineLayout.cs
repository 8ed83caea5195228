/*
 * Declares a sealed internal class exposing one static read-only Instance field.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBase
{
	internal sealed class LineLayout {
		internal static readonly LineLayout Instance;
	}
}

/*
 * Defines a sealed internal class whose one member is a static read-only Instance field.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBase
{
	internal sealed class ToolboxConverter {
		internal static readonly ToolboxConverter Instance;
	}
}

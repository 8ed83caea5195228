/*
 * Defines a sealed internal class with a single static read-only Instance field.
 */
using System.Diagnostics.CodeAnalysis;
using CI.Common;

namespace SyneLin.WsBase
{
	internal sealed class MenuFactory {
		internal static readonly MenuFactory Instance;
	}
}

/*
 * Declares a sealed internal class holding only a static read-only Instance field.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBase
{
	internal sealed class NodeOptions {
		protected internal static readonly NodeOptions Instance;
	}
}

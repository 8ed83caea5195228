/*
 * Declares a sealed internal class whose sole member is a static read-only Instance field.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBase
{
	internal sealed class QueueLayout {
		internal static readonly QueueLayout Instance;
	}
}

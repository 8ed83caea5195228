/*
 * Defines a sealed internal class with just a static read-only Instance field.
 */
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBase
{
	internal sealed class TextFileHelper {
		internal static readonly TextFileHelper Instance;
	}
}

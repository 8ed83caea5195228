/*
 * Defines a sealed internal class with only a static read-only Instance field.
 */
using System.Xml.Serialization;

namespace SyneLin.WsBase
{
	internal sealed class ViewDesigner {
		protected internal static readonly ViewDesigner Instance;
	}
}

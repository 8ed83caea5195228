/*
 * Declares a sealed internal class whose only member is a static read-only Instance field.
 */
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Diagnostics.CodeAnalysis;

namespace SyneLin.WsBase
{
	internal sealed class ImageList {
		protected internal static readonly ImageList Instance;
	}
}

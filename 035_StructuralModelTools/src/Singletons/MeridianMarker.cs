using System.Xml.Linq;

namespace Singletons
{
	/// <summary>
	/// Gives an XML element's name, as the XML import names the node a missing header was looked
	/// for in. A holder of the XML import (StructuralModelTools.StructuralModelFromXMLOperations).
	/// </summary>
	internal static class MeridianMarker
	{
		internal static string ToName(XElement element)
		{
			return element.Name.LocalName;
		}
	}
}

using System;
using System.Xml;
namespace StructuralModelTools
{
	/// <summary>
	/// Xml Line
	/// </summary>
	public struct XmlLine
	{
		/// <summary>
		/// Xml Line ID
		/// </summary>
		public int IdeLine;
		/// <summary>
		/// Xml Line Id Start Node
		/// </summary>
		public int IdeStartNode;
		/// <summary>
		/// Xml Line Type
		/// </summary>
		public int LineType;
	}
}

using System;
using System.Xml.Serialization;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Represents the information for an operation provides the attachment plate selection with Side property.
	/// </summary>
	[Serializable()]
	public class PlateWithSideCmdProp : SelectOpCmdProp
	{
		/// <summary>
		/// Attachment plate selection of the operation.
		/// </summary>
		public PlateSideCode PlateSide { get; set; }
	}
}

using System;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// How the service draws a general shape or polyline being edited: the filled region or only
	/// its outline, a grid under it, its dimensions, and the command whose item is edited (a line
	/// support, a bar, a line load ... is drawn as that item).
	/// </summary>
	[DataContract]
	public class GeneralShapeDrwSetup
	{
		[DataMember]
		public bool DrawRegion { get; set; }

		[DataMember]
		public bool DrawGrid { get; set; }

		[DataMember]
		public bool ShowDimensions { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }
	}
}

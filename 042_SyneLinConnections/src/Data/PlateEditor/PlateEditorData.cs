using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Data.PlateEditor
{
	/// <summary>
	/// The plate editor's changes to one plate of an operation: the plate, the editing operations
	/// on its outline and the edited bolt grids.
	/// </summary>
	[DataContract]
	public class PlateEditorData
	{
		public static PlateEditorData Default => new PlateEditorData
		{
			Operations = new List<object>(),
			BoltGridEditors = new List<BoltGridEditorData>(),
		};

		[DataMember]
		public int PlateId { get; set; }

		[DataMember]
		public PartType PartType { get; set; }

		[DataMember]
		public List<object> Operations { get; set; }

		[DataMember]
		public List<BoltGridEditorData> BoltGridEditors { get; set; }

		/// <summary>The count of the plate's edges and whether they are welded, as the commands start them.</summary>
		[DataMember]
		public int CountEdge { get; set; }

		[DataMember]
		public bool IsWeldEdge { get; set; }
	}
}

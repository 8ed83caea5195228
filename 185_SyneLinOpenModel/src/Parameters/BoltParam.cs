using System;
using System.Xml.Serialization;

namespace SyneLin.OpenModel.Parameters
{
	[XmlInclude(typeof(AnchorParam))]
	public class BoltParam
	{
		public string Name { get; set; }
		public Symmetry RowsSymmetry { get; set; }
		public Symmetry ColsSymmetry { get; set; }
		public System.Guid TableId { get; set; }
		public System.Guid ItemId { get; set; }
		public NumberGroups Rows { get; set; }
		public NumberGroups Cols { get; set; }
		public NumberGroups Radii { get; set; }
		public NumberGroups Angles { get; set; }
		public bool ShearInThread { get; set; }
	}
}

using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry3D
{
	[OpenModelClass("CI.Geometry3D.Region3D", "CI.Geometry3D.IRegion3D")]
	public class Region3D : OpenElementId
	{
		public ReferenceElement Outline { get; set; }
		public List<ReferenceElement> Openings { get; set; } = new List<ReferenceElement>();
	}
}

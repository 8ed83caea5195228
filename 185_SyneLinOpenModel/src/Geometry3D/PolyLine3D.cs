using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry3D
{
	[OpenModelClass("CI.Geometry3D.PolyLine3D", "CI.Geometry3D.IPolyLine3D")]
	public class PolyLine3D : OpenElementId
	{
		public List<ReferenceElement> Segments { get; set; } = new List<ReferenceElement>();
	}
}

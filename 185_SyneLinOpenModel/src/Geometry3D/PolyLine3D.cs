using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry3D
{
	public class PolyLine3D : OpenElementId
	{
		public List<ReferenceElement> Segments { get; set; } = new List<ReferenceElement>();
	}
}

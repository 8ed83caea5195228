using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry3D
{
	public class Region3D : OpenElementId
	{
		public ReferenceElement Outline { get; set; }
		public List<ReferenceElement> Openings { get; set; } = new List<ReferenceElement>();
	}
}

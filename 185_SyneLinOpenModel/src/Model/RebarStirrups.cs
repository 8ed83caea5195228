using System.Collections.Generic;
using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class RebarStirrups : OpenElementId
	{
		public ReferenceElement Material { get; set; }
		public ReferenceElement Shape { get; set; }
		public ReferenceElement ConstructionStageOfCreation { get; set; }
		public ReferenceElement ConstructionStageOfRemoving { get; set; }
		public double Diameter { get; set; }
		public List<Point3D> PositionsOnRamus { get; set; } = new List<Point3D>();
	}
}

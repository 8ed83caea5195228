using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class RebarSingle : OpenElementId
	{
		public ReferenceElement Material { get; set; }
		public ReferenceElement Shape { get; set; }
		public Point3D StartPoint { get; set; }
		public ReferenceElement ConstructionStageOfCreation { get; set; }
		public ReferenceElement ConstructionStageOfRemoving { get; set; }
		public double Diameter { get; set; }
		public double Area { get; set; }
	}
}

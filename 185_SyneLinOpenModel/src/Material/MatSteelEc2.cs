using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.Material
{
	[OpenModelClass("GALVENO.StructModel.Libraries.Material.ECEN.MatSteelECEN", "GALVENO.StructModel.Libraries.Material.IMaterial")]
	public class MatSteelEc2 : MatSteel
	{
		public Polygon2D UserDiagram { get; set; }
		public SteelDiagramType DiagramType { get; set; }
		public SteelDiagramType StrainHardeningType { get; set; }
	}
}

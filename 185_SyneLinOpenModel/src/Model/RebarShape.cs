using SyneLin.OpenModel.Geometry3D;

namespace SyneLin.OpenModel.Model
{
	public class RebarShape : OpenElementId
	{
		public RebarHookBase StartHook { get; set; }
		public RebarHookBase EndHook { get; set; }
		public PolyLine3D SourceGeometry { get; set; }
	}
}

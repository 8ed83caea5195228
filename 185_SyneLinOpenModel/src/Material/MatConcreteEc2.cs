using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.Material
{
	public class MatConcreteEc2 : MatConcrete
	{
		public double Fck { get; set; }
		public bool CalculateDependentValues { get; set; }
		public double Fcm { get; set; }
		public double Fctm { get; set; }
		public double Fctk_0_05 { get; set; }
		public double Fctk_0_95 { get; set; }
		public double Ecm { get; set; }
		public double Epsc1 { get; set; }
		public double Epsc2 { get; set; }
		public double Epsc3 { get; set; }
		public double Epscu1 { get; set; }
		public double Epscu2 { get; set; }
		public double Epscu3 { get; set; }
		public double NFactor { get; set; }
		public double StoneDiameter { get; set; }
		public bool SilicaFume { get; set; }
		public bool PlainConcreteDiagram { get; set; }
		public ConcDiagramType DiagramType { get; set; }
		public ConcCementClass CementClass { get; set; }
		public ConcAggregateType AggregateType { get; set; }
		public Polygon2D UserDiagram { get; set; }
	}
}

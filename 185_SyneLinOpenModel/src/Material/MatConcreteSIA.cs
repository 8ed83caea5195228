namespace SyneLin.OpenModel.Material
{
	public class MatConcreteSIA : MatConcrete
	{
		public double Fck { get; set; }
		public bool CalculateDependentValues { get; set; }
		public ConcDiagramType DiagramType { get; set; }
	}
}

namespace SyneLin.OpenModel
{
	public class ConnectionSetup : OpenElementId
	{
		public ConeBreakoutCheckType ApplyConeBreakoutCheck { get; set; }
		public bool BracedSystem { get; set; }
		public bool BearingCheck { get; set; }
		public double DistanceBetweenBolts { get; set; }
		public double DistanceBetweenBoltsEdge { get; set; }
		public int DivisionOfArcsOfRHS { get; set; }
		public int DivisionOfSurfaceOfCHS { get; set; }
		public double PretensionForceFpc { get; set; }
		public WeldEvaluation WeldEvaluationData { get; set; }
		public SteelSetup SteelSetup { get; set; }
	}
}

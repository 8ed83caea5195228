namespace SyneLin.WsBase
{
	/// <summary>
	/// How the modeler's project is to be analysed and whether it is calculated: the main region
	/// controller registers it in the container under WsBaseNames.SolverOptions, and the services
	/// it starts (the steel and prestress services) read it from there.
	/// </summary>
	public class SolverOptions
	{
		public enum CalculationType
		{
			Elastic,
			LargeDisplacements,
			K2,
			IdeaConstantForce,
		}

		public CalculationType AnalysisType { get; set; }

		public bool IsCalculated { get; set; }
	}
}

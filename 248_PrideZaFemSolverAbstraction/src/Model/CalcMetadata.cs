namespace PrideZa.FemSolverAbstraction.Model
{
	/// <summary>
	/// What one solver file belongs to: the calculation item (a connection) and its load case.
	/// </summary>
	public class CalcMetadata
	{
		public string CalcItemId { get; set; }

		public string LoadCaseId { get; set; }
	}
}

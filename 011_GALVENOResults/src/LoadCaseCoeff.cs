namespace GALVENO.Results
{
	/// <summary>
	/// A load case of a result file and the factor its results are taken with.
	/// </summary>
	public class LoadCaseCoeff
	{
		public int LoadCaseId { get; set; }

		public double Coefficient { get; set; }
	}
}

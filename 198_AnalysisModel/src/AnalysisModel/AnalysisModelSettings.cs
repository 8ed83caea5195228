namespace AnalysisModel
{
	/// <summary>
	/// The settings the analysis model was made with.
	/// </summary>
	public class AnalysisModelSettings
	{
		/// <summary>
		/// Gets or sets how many model length units make one metre (1000 when the model is in mm).
		/// </summary>
		public double LengthFactor { get; set; } = 1.0;

		/// <summary>
		/// Gets or sets the buckling length factor that every condition takes by default.
		/// </summary>
		public double FullCondLength { get; set; } = 1.0;
	}
}

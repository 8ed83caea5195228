namespace AnalysisModel
{
	/// <summary>
	/// A finite element of the analysis model.
	/// </summary>
	public interface IAnalysisElemBase
	{
		int Id { get; set; }

		/// <summary>
		/// Gets or sets the id of the structural item the element was made from.
		/// </summary>
		int Mark { get; set; }
	}
}

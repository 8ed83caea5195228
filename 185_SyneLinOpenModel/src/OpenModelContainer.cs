using SyneLin.OpenModel.Result;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// A model with its results, saved and read as one XML document.
	/// </summary>
	public class OpenModelContainer
	{
		public OpenModel OpenModel { get; set; }

		public OpenModelResult OpenModelResult { get; set; }
	}
}

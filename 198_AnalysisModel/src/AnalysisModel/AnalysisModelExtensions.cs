using System.Collections.Generic;
using System.Linq;
using CI.DataModel;

namespace AnalysisModel
{
	/// <summary>
	/// Lookups of the analysis model by the structural items its elements were made from.
	/// </summary>
	public static class AnalysisModelExtensions
	{
		/// <summary>
		/// The bar elements made from a structural item (those whose Mark is the item's id), in the
		/// model's order; false where there are none.
		/// </summary>
		public static bool GetElements1D(this IAnalysisModel analysisModel, IModelItem item, out IList<IFemElement1D> elements)
		{
			elements = new List<IFemElement1D>();
			if (analysisModel?.Elements1D == null || item == null)
			{
				return false;
			}

			elements = analysisModel.Elements1D.Where(e => e != null && e.Mark == item.Id).ToList();
			return elements.Count > 0;
		}

		extension(IAnalysisModel analysisModel)
		{
			/// <summary>
			/// The folder of the solver's result files, as the DRD result readers name
			/// <see cref="IAnalysisModel.ResultsPath"/>.
			/// </summary>
			public string ResultsDirectory => analysisModel.ResultsPath;
		}
	}
}

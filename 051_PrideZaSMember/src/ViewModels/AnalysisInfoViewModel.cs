/*
 * Holds an analysis item's data and a name; the setters are internal, so only this assembly can
 * assign them.
 */
namespace PrideZa.SMember.ViewModels
{
	internal sealed class AnalysisInfoViewModel
	{
		public PrideZa.Structure.Presentation.ResultsData.AnalysisItemData Info { get; internal set; }

		public string Name { get; internal set; }
	}
}

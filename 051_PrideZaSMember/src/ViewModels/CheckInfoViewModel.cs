/*
 * Holds analysis item data and a name; both are assigned only inside this assembly.
 */
namespace PrideZa.SMember.ViewModels
{
	internal sealed class CheckInfoViewModel
	{
		public PrideZa.Structure.Presentation.ResultsData.AnalysisItemData Info { get; internal set; }

		public string Name { get; internal set; }
	}
}

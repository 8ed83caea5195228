/*
 * Holds analysis item data with a name, readable anywhere but assignable only within this
 * assembly.
 */
namespace PrideZa.SMember.ViewModels
{
	internal sealed class LinResultsInfoViewModel
	{
		public PrideZa.Structure.Presentation.ResultsData.AnalysisItemData Info { get; internal set; }

		public string Name { get; internal set; }
	}
}

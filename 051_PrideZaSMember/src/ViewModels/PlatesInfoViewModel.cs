/*
 * Holds plate result data and a name; only this assembly can set them.
 */
namespace PrideZa.SMember.ViewModels
{
	internal sealed class PlatesInfoViewModel
	{
		public PrideZa.Structure.Presentation.ResultsData.PlateResultData Info { get; internal set; }

		public string Name { get; internal set; }
	}
}

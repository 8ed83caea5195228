/*
 * Pairs a display name with an analysis check result, and Status reports that result's State, or
 * false when the result or its State is null.
 */
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.ViewModels;


internal sealed class CheckInfoViewModel : IResultsStatus
{
	#region Public Properties
	public AnalysisItemData Info { get; internal set; }
	public string Name { get; internal set; }

	public bool Status
	{
		get
		{
			var state = this.Info?.State;
			return state ?? false;
		}
	}
		
	#endregion Public Properties
}

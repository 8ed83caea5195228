/*
 * Pairs a display name with plate results, and Status is true only when the results exist and
 * their IsFine flag is true.
 */
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.ViewModels;


internal sealed class PlatesInfoViewModel : IResultsStatus
{
	#region Public Properties
	public PlateResultData Info { get; internal set; }
	public string Name { get; internal set; }

	public bool Status
	{
		get
		{
			var info = this.Info;
			return info?.IsFine == true;
		}
	}
		
	#endregion Public Properties
}

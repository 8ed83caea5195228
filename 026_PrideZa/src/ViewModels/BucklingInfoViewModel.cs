/*
 * Carries a display name, a numeric value and a tooltip for one buckling result entry.
 */
namespace PrideZa.ViewModels;


internal sealed class BucklingInfoViewModel
{
	#region Public Properties
	public string Name { get; internal set; }

	public double Value { get; internal set; }
	public string Tooltip { get; internal set; }
		
	#endregion Public Properties
}

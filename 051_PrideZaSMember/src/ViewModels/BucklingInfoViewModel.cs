/*
 * Holds a numeric value, a name and tooltip text, which only this assembly can set.
 */
namespace PrideZa.SMember.ViewModels
{
	internal sealed class BucklingInfoViewModel
	{
		public double Value { get; internal set; }

		public string Name { get; internal set; }

		public string Tooltip { get; internal set; }
	}
}

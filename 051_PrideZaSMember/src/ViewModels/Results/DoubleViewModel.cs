/*
 * Holds one double for a bindable cell; writes go through SetProperty, whose change event
 * ImperfectionCombinationViewModel listens to.
 */
using GALVENO.UI.Common.Mvvm;

namespace PrideZa.SMember.ViewModels.Results
{
	internal class DoubleViewModel : ViewModelBase
	{
		private double val;

		public DoubleViewModel(double value)
			: base(null)
		{
			val = value;
		}
		public double Value
		{
			get
			{
				return val;
			}
			set
			{
				this.SetProperty(ref val, value);
			}
		}
	}
}

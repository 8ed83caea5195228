using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CI.Common.CalculationControl;
using GALVENO.ServiceTypes.CalculationControl;

namespace GALVENO.UI.Services
{
	/// <summary>
	/// The status bar's progress of a calculation: a progress bar that follows the calculation status it
	/// observes (its steps done out of its total). With no calculation observed it is empty.
	/// </summary>
	public class CalcProgressStatusItem : StatusBarItem
	{
		private readonly ProgressBar progressBar = new ProgressBar { Width = 150, Height = 14, Minimum = 0 };

		private CalulationStatusImpl observedCalculation;

		public CalcProgressStatusItem()
		{
			Content = progressBar;
			Show(null);
		}

		/// <summary>The calculation followed; setting another (or null) stops following the last one.</summary>
		public CalulationStatusImpl ObservedCalculation
		{
			get => observedCalculation;
			set
			{
				if (observedCalculation != null)
				{
					observedCalculation.CalculationChanged -= OnCalculationChanged;
				}

				observedCalculation = value;
				if (observedCalculation != null)
				{
					observedCalculation.CalculationChanged += OnCalculationChanged;
				}

				Show(observedCalculation);
			}
		}

		private void OnCalculationChanged(object sender, CalculationStatus statusWhenOccured, ICalculationStatus status, object calculatedItem)
		{
			if (Dispatcher.CheckAccess())
			{
				Show(status);
			}
			else
			{
				Dispatcher.BeginInvoke(new System.Action(() => Show(status)));
			}
		}

		private void Show(ICalculationStatus status)
		{
			progressBar.Maximum = status == null || status.Total <= 0 ? 1 : status.Total;
			progressBar.Value = status == null ? 0 : System.Math.Min(status.Process, progressBar.Maximum);
		}
	}
}

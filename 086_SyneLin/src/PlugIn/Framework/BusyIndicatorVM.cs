using Prism.Mvvm;

namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// The main page's busy indicator: the page shows it busy while <see cref="IsBusy"/> is set.
	/// </summary>
	public class BusyIndicatorVM : BindableBase, IBusyIndicator
	{
		private bool isBusy;

		public bool IsBusy
		{
			get => this.isBusy;
			set => SetProperty(ref this.isBusy, value);
		}
	}
}

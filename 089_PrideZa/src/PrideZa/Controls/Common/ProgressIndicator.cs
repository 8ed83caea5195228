using System.ComponentModel;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// The launcher's progress indicator: it shows the progress of the data given to it.
	/// </summary>
	public sealed class ProgressIndicator
	{
		public static ProgressIndicator Instance { get; } = new ProgressIndicator();

		/// <summary>
		/// The view model whose work the indicator follows.
		/// </summary>
		public INotifyPropertyChanged ProgressData { get; set; }
	}
}

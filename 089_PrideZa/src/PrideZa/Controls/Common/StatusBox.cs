using System.ComponentModel;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// The launcher's status box: it shows the status of the data given to it.
	/// </summary>
	public sealed class StatusBox
	{
		public static StatusBox Instance { get; } = new StatusBox();

		/// <summary>
		/// The view model whose status the box shows.
		/// </summary>
		public INotifyPropertyChanged Data { get; set; }
	}
}

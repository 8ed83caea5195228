using GALVENO.UI.Common.Events;
using Prism.Events;

namespace GALVENO.UI.Common.Mvvm
{
	/// <summary>
	/// The base of a program's status bar: it shows the last status message published on the event
	/// aggregator (StatusMessageEvent).
	/// </summary>
	public class StatusBarViewModelBase : ViewModelBase
	{
		private string message;

		public StatusBarViewModelBase(IEventAggregator ea)
		{
			ea.GetEvent<StatusMessageEvent>().Subscribe(payload => Message = payload?.Message);
		}

		public string Message
		{
			get { return message; }
			set { SetProperty(ref message, value); }
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			OnPropertyChanged(propertyName);
		}
	}
}

using PrideZa.ViewModels;

namespace PrideZa.Controls.License
{
	/// <summary>
	/// Hands the launcher's licence work (seat reservation, process registration) to the view model of
	/// the window that runs it.
	/// </summary>
	internal sealed class LicenseCommunicationChannel
	{
		public static LicenseCommunicationChannel Instance { get; } = new LicenseCommunicationChannel();

		public ViewModel LicenseProcessCommunication { get; set; }
	}
}

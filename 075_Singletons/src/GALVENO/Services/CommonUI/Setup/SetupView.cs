using System.Windows.Controls;

namespace GALVENO.Services.CommonUI.Setup
{
	/// <summary>
	/// The settings dialog's page: it shows its model's setups.
	/// </summary>
	public class SetupView : UserControl
	{
		public SetupView(MainSetupVM setupVM)
		{
			DataContext = setupVM;
			Content = setupVM;
		}
	}
}

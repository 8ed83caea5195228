using System.Windows.Controls;

namespace ConModeler.PlugIn
{
	/// <summary>
	/// The project data task's view: it shows the editor's project setup, and reads it anew each
	/// time the task is shown again.
	/// </summary>
	public partial class ProjectSetupView : UserControl
	{
		readonly IConEditorVM myVM;

		public ProjectSetupView(IConEditorVM vm)
		{
			InitializeComponent();
			myVM = vm;
			DataContext = vm.ProjectSetup;
		}

		public void Refresh()
		{
			myVM.ProjectSetup.AllPropertyRefresh();
		}
	}
}

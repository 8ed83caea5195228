using ConModeler.PlugIn;
using System;
using System.Windows.Controls;

namespace ConModeler.View
{
	/// <summary>
	/// The connection task's view: the project's connections as the editor lists them (its
	/// Connections). The editor makes the view anew each time the task is shown and disposes the
	/// old one.
	/// </summary>
	public partial class MainConView : UserControl, IDisposable
	{
		public MainConView(IConEditorVM vm)
		{
			InitializeComponent();
			DataContext = vm;
		}

		public void Dispose()
		{
			DataContext = null;
		}
	}
}

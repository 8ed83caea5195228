using System.Windows;
using Telerik.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Interaction logic for NewGroup.xaml
	/// </summary>
	public partial class NewGroup: RadRibbonGroup
	{
		/// <summary>
		/// The four large add buttons are defined entirely in XAML.
		/// </summary>
		public NewGroup()
		{
			this.InitializeComponent();
		}
	}
}

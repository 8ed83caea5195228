/*
 * Code-behind for a user control whose layout and content come from its XAML, loaded in the
 * constructor.
 */
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for DeflectionResultTypeControl.xaml
	/// </summary>
	public partial class DeflectionResultTypeControl : UserControl
	{
        #region Constructors
        public DeflectionResultTypeControl()
		{
			this.InitializeComponent();
		}
		#endregion
	}
}

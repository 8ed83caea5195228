/*
 * Code-behind for a control derived from ObjectViewModelControlBase; its only constructor loads
 * the XAML-defined layout through InitializeComponent and adds nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Interaction logic for CrossSectionBoxFlControl.xaml
	/// </summary>
	public partial class CrossSectionBoxFlControl : GALVENO.UI.Common.ObjectViewModelControlBase
	{
		#region public CrossSectionBoxFlControl()
		public CrossSectionBoxFlControl()
		{
			this.InitializeComponent();
		}
		#endregion
	}
}

/*
 * WPF control that only loads its XAML; the Tchamfer1 view hides some of its named elements once
 * loaded.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interakční logika pro ShapeTchamferGeneralControl.xaml
	/// </summary>
	public partial class ShapeTchamferGeneralControl : ObjectViewModelControlBase
	{
		public ShapeTchamferGeneralControl()
		{
			InitializeComponent();
		}
	}
}

/*
 * WPF control that only loads its XAML; ShapeTControl hides several of its named elements once
 * loaded.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interakční logika pro ShapeTgeneralControl.xaml
	/// </summary>
	public partial class ShapeTgeneralControl : ObjectViewModelControlBase
	{
		public ShapeTgeneralControl()
		{
			InitializeComponent();
		}
	}
}

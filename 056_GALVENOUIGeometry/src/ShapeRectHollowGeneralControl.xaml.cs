/*
 * WPF control that only loads its XAML layout; it adds no picture path or model handling of its
 * own.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interakční logika pro ShapeRectHollowGeneralControl.xaml
	/// </summary>
	public partial class ShapeRectHollowGeneralControl : ObjectViewModelControlBase
	{
		public ShapeRectHollowGeneralControl()
		{
			InitializeComponent();
		}
	}
}

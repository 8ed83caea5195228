/*
 * Edits a T-section with a wall haunch through a cloned region bound as DataContext, and resolves
 * its picture relative to the assembly folder. When loaded it hides the top-flange thickness row
 * and line of the embedded general control.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;
using System.Windows;
namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeTWallHaunchControl.xaml
	/// </summary>
	public partial class ShapeTWallHaunchControl : ObjectViewModelControlBase
	{
		public ShapeTWallHaunchControl()
		{
			InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string img = @"Pictures\TShapeHaunchWall.png";

				Assembly asm = Assembly.GetAssembly(this.GetType());
				if (asm != null)
				{
					FileInfo fi = new FileInfo(asm.Location);
					// If no assembly is found, the bare relative path is returned.
					img = Path.Combine(fi.DirectoryName, img);
				}
				return img;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
			{
				return;
			}

			if (oldValue == newValue)
			{
				return;
			}

			object dc = ((IRegion2D)newValue).Clone();
			DataContext = dc;
		}

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			// Hidden keeps the layout space of these elements, so the rest of the grid does not
			// shift.
			ShapeTgeneralControl.topFlangeThick.Visibility = Visibility.Hidden;
			ShapeTgeneralControl.topFlangeThickVal.Visibility = Visibility.Hidden;
			ShapeTgeneralControl.topFlangeThickUn.Visibility = Visibility.Hidden;
			ShapeTgeneralControl.topFlangeThickLine.Visibility = Visibility.Hidden;
		}
	}
}

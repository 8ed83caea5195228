/*
 * Edits a Trev section with a wall haunch on a cloned copy of the model, and resolves its picture
 * relative to the assembly folder. When loaded it hides the four top-flange thickness elements of
 * the embedded general control.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeTrevWallHaunchControl.xaml
	/// </summary>
	public partial class ShapeTrevWallHaunchControl : ObjectViewModelControlBase
	{
		public ShapeTrevWallHaunchControl()
		{
			InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string img = @"Pictures\TrevShapeHaunchWall.png";

				Assembly asm = Assembly.GetAssembly(this.GetType());
				if (asm != null)
				{
					FileInfo fi = new FileInfo(asm.Location);
					img = Path.Combine(fi.DirectoryName, img);
				}
				return img;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
			{
				// With a null model nothing is cloned and the old DataContext stays.
				return;
			}

			if (oldValue == newValue)
			{
				return;
			}

			// The clone becomes the binding target instead of the model itself; the cast throws
			// for a model that is not an IRegion2D.
			object dc = ((IRegion2D)newValue).Clone();
			DataContext = dc;
		}

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			ShapeTrevGeneralControl.topFlangeThick.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.topFlangeThickVal.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.topFlangeThickUn.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.topFlangeThickLine.Visibility = Visibility.Hidden;
		}
	}
}

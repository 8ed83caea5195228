/*
 * Edits a plain Trev section through a cloned region bound as DataContext, and resolves its
 * picture beside the assembly. On load it hides the top-flange thickness, wall-haunch and
 * web-thickness elements of the embedded ShapeTrevGeneralControl, which together are everything
 * the two Trev haunch controls hide.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeTrevControl.xaml
	/// </summary>
	public partial class ShapeTrevControl : ObjectViewModelControlBase
	{
		public ShapeTrevControl()
		{
			InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string img = @"Pictures\TrevShape.png";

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
				return;
			}

			// The same reference is skipped, so an unchanged model does not discard edits in the
			// bound clone.
			if (oldValue == newValue)
			{
				return;
			}

			object dc = ((IRegion2D)newValue).Clone();
			DataContext = dc;
		}

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			// Hidden rather than Collapsed keeps the grid rows' space, so the remaining fields
			// stay in place.
			ShapeTrevGeneralControl.topFlangeThick.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.topFlangeThickVal.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.topFlangeThickUn.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.topFlangeThickLine.Visibility = Visibility.Hidden;

			ShapeTrevGeneralControl.wallHaunch.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.wallHaunchVal.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.wallHaunchUn.Visibility = Visibility.Hidden;

			ShapeTrevGeneralControl.webThickLine.Visibility = Visibility.Hidden;
		}
	}
}

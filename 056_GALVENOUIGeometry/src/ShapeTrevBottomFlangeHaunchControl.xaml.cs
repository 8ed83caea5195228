/*
 * Edits a Trev section with a bottom-flange haunch on a clone of the model, and overrides Commit
 * to pass that clone and the model to UpdateModel. On load it hides the wall-haunch row and the
 * web-thickness line of the embedded ShapeTrevGeneralControl.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeTrevBottomFlangeHaunchControl.xaml
	/// </summary>
	public partial class ShapeTrevBottomFlangeHaunchControl : ObjectViewModelControlBase
	{
		public ShapeTrevBottomFlangeHaunchControl()
		{
			InitializeComponent();
		}

		public override bool Commit()
		{
			// Runs before base.Commit, because the edits live only in the cloned DataContext until
			// they are passed along with Model here.
			ObjectViewModelControlBase.UpdateModel(DataContext, this.Model);
			return base.Commit();
		}

		public string PictureName
		{
			get
			{
				string img = @"Pictures\TrevShapeHaunchFlange.png";

				Assembly asm = Assembly.GetAssembly(this.GetType());
				if (asm != null)
				{
					FileInfo fi = new FileInfo(asm.Location);
					// Without an assembly, the relative path is returned unchanged.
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
			ShapeTrevGeneralControl.wallHaunch.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.wallHaunchVal.Visibility = Visibility.Hidden;
			ShapeTrevGeneralControl.wallHaunchUn.Visibility = Visibility.Hidden;

			ShapeTrevGeneralControl.webThickLine.Visibility = Visibility.Hidden;
		}
	}
}

/*
 * WPF view code-behind that gives the path of the TShapeChamfer1.png picture and binds a clone of
 * each new IRegion2D model as the DataContext. When it has loaded, it hides the wallHaunch items
 * and the webThickLine of its embedded ShapeTchamferGeneralControl.
 */
using GALVENO.UI.Common;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.IO;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interakční logika pro ShapeTchamfer1Control.xaml
	/// </summary>
	public partial class ShapeTchamfer1Control : ObjectViewModelControlBase
	{
		public ShapeTchamfer1Control()
		{
			InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string picPath = @"Pictures\TShapeChamfer1.png";
				Assembly asm = Assembly.GetAssembly(GetType());
				if (asm != null)
				{
					FileInfo fi = new FileInfo(asm.Location);
					picPath = System.IO.Path.Combine(fi.DirectoryName, picPath);
				}

				return (picPath);
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
				return;
			else if(oldValue == newValue)
				return;

			var obj = ((CI.Geometry2D.IRegion2D)newValue).Clone();

			DataContext = obj;
		}

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			// Unlike the T view, this one keeps the topFlangeThick items visible; because Hidden
			// is used rather than Collapsed, the hidden elements still take up space in the
			// embedded layout.
			ShapeTchamferGeneralControl.wallHaunch.Visibility = Visibility.Hidden;
			ShapeTchamferGeneralControl.wallHaunchVal.Visibility = Visibility.Hidden;
			ShapeTchamferGeneralControl.wallHaunchUn.Visibility = Visibility.Hidden;
			ShapeTchamferGeneralControl.webThickLine.Visibility = Visibility.Hidden;
		}
	}
}

/*
 * WPF view code-behind: PictureName gives SShape.png under the assembly's folder, and each new,
 * non-null IRegion2D model is cloned and the clone is set as the DataContext for the XAML
 * bindings.
 */
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interakční logika pro ShapeSControl.xaml
	/// </summary>
	public partial class ShapeSControl : ObjectViewModelControlBase
	{
		public ShapeSControl()
		{
			InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string picPath = @"Pictures\SShape.png";
				Assembly asm = Assembly.GetAssembly(GetType());
				// The assembly's directory is added only when an assembly is found; otherwise the
				// bare relative path Pictures\SShape.png is returned.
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
		}
	}
}

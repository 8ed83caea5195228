/*
 * Edits a Z-shaped region by binding a clone of the model, rather than the model itself, as
 * DataContext, and builds the picture path beside the assembly.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeZControl.xaml
	/// </summary>
	public partial class ShapeZControl : ObjectViewModelControlBase
	{
		public ShapeZControl()
		{
			InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string img = @"Pictures\ZShape.png";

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
			if(newValue == null)
			{
				return;
			}

			// Setting the same model again keeps the current clone and its edits.
			if (oldValue == newValue)
			{
				return;
			}

			object dc = ((IRegion2D)newValue).Clone();
			DataContext = dc;
		}

		/// <summary>
		/// No general-control fields are hidden for this shape.
		/// </summary>
		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{

		}
	}
}

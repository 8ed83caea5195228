/*
 * Edits a trapezoid region by binding a clone of the model as DataContext, and resolves its
 * picture file beside the assembly.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using System.IO;
using System.Reflection;
using System.Windows;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for ShapeTrapezoidControl.xaml
	/// </summary>
	public partial class ShapeTrapezoidControl : ObjectViewModelControlBase
	{
		public ShapeTrapezoidControl()
		{
			InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string img = @"Pictures\TrapezoidShape.png";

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

			// Reassigning the same model is skipped, so the bound clone and its pending edits are
			// not replaced.
			if (oldValue == newValue)
			{
				return;
			}

			object dc = ((IRegion2D)newValue).Clone();
			DataContext = dc;
		}

		/// <summary>
		/// No fields are hidden for this shape.
		/// </summary>
		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
		}
	}
}

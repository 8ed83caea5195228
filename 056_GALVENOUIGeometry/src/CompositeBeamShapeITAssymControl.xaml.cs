/*
 * Code-behind for a XAML control derived from ObjectViewModelControlBase. The constructor builds
 * the markup, and PictureName gives the path of the control's shape picture, found beside the
 * assembly that holds the control's runtime type.
 */
using System.IO;
using System.Reflection;
using CI.Geometry2D;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for Beam......Control.xaml
	/// </summary>
	public partial class CompositeBeamShapeITAssymControl : GALVENO.UI.Common.ObjectViewModelControlBase
	{
		/// <summary>
		/// Construcor.
		/// </summary>
		public CompositeBeamShapeITAssymControl()
			: base()
		{
			// This call is required by the InitializeComponent method.
			InitializeComponent();

		}

		public string PictureName
		{
			get
			{
				// The path starts relative and is returned unchanged if no assembly is found.
				string pictName = @"Pictures\CompositeBeamShapeITAssym.png";
				Assembly ass = System.Reflection.Assembly.GetAssembly(GetType());
				if (ass != null)
				{
					FileInfo fInf = new FileInfo(ass.Location);
					// The relative name is appended to the assembly's folder, so a folder of
					// App\Bin gives App\Bin\Pictures\CompositeBeamShapeITAssym.png.
					pictName = Path.Combine(fInf.DirectoryName, pictName);
				}
				return pictName;
			}
		}

		private void ObjectViewModelControlBase_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{

		}

	}
}

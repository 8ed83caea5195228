/*
 * WPF code-behind whose PictureName builds the path of the control's PNG in a Pictures folder
 * beside the assembly that defines the control's type, recomputed on every read.
 */
using System.IO;
using System.Reflection;
using GALVENO.UI.Common;


namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for CompositeBeamTLeftControl.xaml
	/// </summary>
	public partial class CompositeBeamTLeftControl : ObjectViewModelControlBase
	{
		public CompositeBeamTLeftControl()
		{
			this.InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string folder = "Pictures\\CompositeBeamTLeft.png";
				Assembly curAssembly = Assembly.GetAssembly(this.GetType());
				// If no assembly is found, the relative path is returned unchanged; otherwise an
				// assembly in folder D gives D\Pictures\CompositeBeamTLeft.png.
				if (curAssembly != null)
				{
					FileInfo fileInfo = new FileInfo(curAssembly.Location);
					folder = System.IO.Path.Combine(fileInfo.DirectoryName, folder);
				}
				return folder;
			}
		}

		private void ObjectViewModelControlBase_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
		}
	}
}

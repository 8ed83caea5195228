/*
 * WPF code-behind for a composite beam picture: PictureName joins a Pictures subfolder path to the
 * directory of the assembly holding the control's type, each time it is read.
 */
using System.IO;
using System.Reflection;
using System.Windows;
using GALVENO.UI.Common;


namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for CompositeBeamTrevResIControl.xaml
	/// </summary>
	public partial class CompositeBeamTrevResIControl : ObjectViewModelControlBase
	{
		public CompositeBeamTrevResIControl()
		{
			this.InitializeComponent();
		}

		public string PictureName
		{
			get
			{
				string folder = "Pictures\\CompositeBeamTrevResI.png";
				Assembly curAssembly = Assembly.GetAssembly(this.GetType());
				// Without an assembly the relative path comes back as is; with one in folder D the
				// result is D\Pictures\CompositeBeamTrevResI.png.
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

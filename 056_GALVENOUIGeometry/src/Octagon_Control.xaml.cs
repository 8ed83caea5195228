/*
 * Shows the parameters of an octagon region for editing. Each new model is cloned and the clone
 * becomes the DataContext, so bindings change the copy and not the object passed in.
 */
using System.IO;
using System.Reflection;
using System.Windows;
using GALVENO.UI.Common;
using CI.Geometry2D;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for OctagonControl.xaml
	/// </summary>
	public partial class OctagonControl : ObjectViewModelControlBase
	{

		#region Constructors


		public OctagonControl()
		{
			this.InitializeComponent();
		}


		#endregion


		#region IShapeControl implementation

		public string PictureName
		{
			get
			{
				string file = "Pictures\\Octagon.png";
				Assembly assembly = Assembly.GetAssembly(this.GetType());
				if (assembly != null)
				{
					FileInfo info = new FileInfo(assembly.Location);
					// When the assembly is found, the relative path is joined to the folder
					// holding the assembly file, giving that folder\Pictures\Octagon.png.
					file = Path.Combine(info.DirectoryName, file);
				}
				return file;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
				return;
			// == on object compares references, so assigning the same model again keeps the
			// current clone and its edits.
			if (oldValue == newValue)
				return;

			//clone the model
			object model = ((IRegion2D)newValue).Clone();

			//now set the datacontext of the control - model shape is one Octagon region
			this.DataContext = model;

		}



		#endregion IShapeControl implementation

		#region Private methods

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{

		}

		#endregion Private methods
	}
}

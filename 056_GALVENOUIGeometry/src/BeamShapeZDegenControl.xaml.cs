using System;
using System.IO;
using System.Reflection;
using CI.Geometry2D;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for Beam......Control.xaml
	/// </summary>
	public partial class BeamShapeZDegenControl : GALVENO.UI.Common.ObjectViewModelControlBase
	{
		/// <summary>
		/// Construcor.
		/// </summary>
		public BeamShapeZDegenControl()
			: base()
		{
			// This call is required by the InitializeComponent method.
			InitializeComponent();

		}

		/// <summary>
		/// Path of the reference picture in a Pictures folder beside this assembly. The file's
		/// existence is not checked.
		/// </summary>
		public string PictureName
		{
			get
			{
				string pictName = @"Pictures\BeamShapeZDegen.png";
				Assembly ass = System.Reflection.Assembly.GetAssembly(GetType());
				if (ass != null)
				{
					FileInfo fInf = new FileInfo(ass.Location);
					pictName = Path.Combine(fInf.DirectoryName, pictName);
				}
				return pictName;
			}
		}

		/// <summary>
		/// Method is called when model changed
		/// </summary>
		/// <param name="oldValue"></param>
		/// <param name="newValue"></param>
		protected override void OnModelChanged(Object oldValue, object newValue)
		{
			if (newValue == null)
			{
				//the geometry control can not paint the model
				return;
			}
			// For the same instance, keep the existing copy and its edits instead of cloning
			// again.
			if (oldValue == newValue)
			{
				return;
			}
			// Edits touch only this copy. A model that is not IRegion2D throws here.
			object obj = ((IRegion2D)newValue).Clone();

			// Connection of the data to the control
			DataContext = obj;
		}


		private void ObjectViewModelControlBase_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{

		}

	}
}

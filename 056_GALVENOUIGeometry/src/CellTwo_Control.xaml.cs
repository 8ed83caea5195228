using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using CI.Geometry2D;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using CI.ControlLibraryWpf;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for CellTwoControl.xaml
	/// </summary>
	public partial class CellTwoControl : ObjectViewModelControlBase
	{
		// scene with the presented shape
		private Scene2D scene;

		// setup of the cross-section presenter
		private CrossSectionPresenterSetup cssSetup;

		#region Constructors

		public CellTwoControl()
		{
			// InitializeComponent must run first: the named controls used below are null until the
			// XAML is loaded.
			this.InitializeComponent();

			//register all textboxes - call the Refresh
			RegisterTextBoxes();

			// create new scene
			scene = new Scene2D();
			sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.None;

			// setup cross-section presenter
			cssSetup = new CrossSectionPresenterSetup();
			cssSetup.DimensionSetup.DimensionTextHeight = 0.0035;
			cssSetup.DimensionSetup.LabelSpecialPoints = true;
		}

		#endregion


		#region IShapeControl implementation

		public string PictureName
		{
			get
			{
				string file = "Pictures\\CellTwo.png";
				Assembly assembly = Assembly.GetAssembly(this.GetType());
				if (assembly != null)
				{
					FileInfo info = new FileInfo(assembly.Location);
					// The picture is looked up in a Pictures folder next to the assembly. Without
					// an assembly the relative path is returned unchanged.
					file = Path.Combine(info.DirectoryName, file);
				}
				return file;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
				return;
			// The panel edits the clone held as DataContext. The object passed in as newValue
			// stays untouched.
			if (oldValue == newValue)
				return;

			//clone the model
			object model = ((IRegion2D)newValue).Clone();

			//now set the datacontext of the control - model shape 
			this.DataContext = model;
		}



		#endregion IShapeControl implementation


		#region Private methods

		private void ObjectViewModelControlBase_Loaded(object sender, RoutedEventArgs e)
		{
			// This is the first draw. It only happens if the 2D view tab is selected at load.
			RefreshScene();
		}

		//
		// Registers textboxes events
		//
		private void RegisterTextBoxes()
		{
			// In this XAML the panel is also named CellOnePropertyControl. Confirmed edits there
			// call RefreshScene.
			CellOnePropertyControl.RegisterTextBoxes(RefreshScene);
		}
		
		
		// 
		// Shape params has been changed - refresh scene
		//
		private void RefreshScene()
		{
			// check valid scene
			if (scene == null)
				return;

			// check selected tab
			if (tabControl.SelectedIndex != 1) // 2D view tab selected 
				return;

			// set size
			sceneControl2D.Width = 500;
			sceneControl2D.Height = 400;
			sceneControl2D.Measure(new Size(500, 400));
			// The fixed layout gives the scene control its size before the rewrite and zoom below,
			// without waiting for a layout pass.
			sceneControl2D.Arrange(new Rect(new Size(500, 400)));
			
			// clear the scene
			scene = new Scene2D();


			// geometry data: CellTwo model 
			CellTwo model = this.DataContext as CellTwo;

			// present it in scene
			if (model != null)
				CrossSectionPresenter.PresentCrossSectionRegion(model, scene, cssSetup, false, true, true, 0, null);

			// redraw the scene
			sceneControl2D.PresenterScene.RewriteScene(scene, true);
			// Zooming after the rewrite fits the view to the new section.
			sceneControl2D.PresenterScene.ZoomAll(1);
		}

		private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Selecting the 2D view tab draws the section. Other tabs are ignored by RefreshScene.
			RefreshScene();
		}


		#endregion Private methods


	}
}

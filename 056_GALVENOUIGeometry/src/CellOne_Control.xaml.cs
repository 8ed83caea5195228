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
	/// Interaction logic for CellOneControl.xaml
	/// </summary>
	public partial class CellOneControl : ObjectViewModelControlBase
	{
		// scene with the presented shape
		private Scene2D scene;

		// setup of the cross-section presenter
		private CrossSectionPresenterSetup cssSetup;

		#region Constructors


		public CellOneControl()
		{
			// InitializeComponent must run first: sceneControl2D, tabControl and
			// CellOnePropertyControl are null until the XAML is loaded.
			this.InitializeComponent();

			//register all textboxes - call the Refresh
			RegisterTextBoxes();

			// create new scene
			scene = new Scene2D();
			// Set once here; every refresh reuses the same presenter and keeps this flag.
			sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.None;

			// setup cross-section presenter
			cssSetup = new CrossSectionPresenterSetup();
			// The dimension setup is made once and shared by every refresh of the preview.
			cssSetup.DimensionSetup.DimensionTextHeight = 0.0035;
			cssSetup.DimensionSetup.LabelSpecialPoints = true;
		}

		#endregion


		#region IShapeControl implementation

		public string PictureName
		{
			get
			{
				string file = "Pictures\\CellOne.png";
				Assembly assembly = Assembly.GetAssembly(this.GetType());
				if (assembly != null)
				{
					FileInfo info = new FileInfo(assembly.Location);
					// The picture is looked up in a Pictures folder next to the assembly file.
					// Without an assembly the relative path is returned as is.
					file = Path.Combine(info.DirectoryName, file);
				}
				return file;
			}
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null)
				return;
			// Edits go to the clone set as DataContext, never to the object passed in as newValue.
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
			// This is the first draw. It does nothing unless the 2D view tab is already selected.
			RefreshScene();
		}

		//
		// Registers textboxes events
		//
		private void RegisterTextBoxes()
		{
			// RefreshScene runs whenever an edit is confirmed in the property panel: focus leaves
			// a field, Enter is pressed, or a check box is clicked.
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
			// Measure and Arrange at 500 x 400 give the control its size right away, before the
			// scene is rewritten and zoomed, without waiting for a layout pass.
			sceneControl2D.Measure(new Size(500, 400));
			sceneControl2D.Arrange(new Rect(new Size(500, 400)));
			
			// clear the scene
			scene = new Scene2D();


			// geometry data: CellOne model 
			CellOne model = this.DataContext as CellOne;

			// present it in scene
			if (model != null)
				CrossSectionPresenter.PresentCrossSectionRegion(model, scene, cssSetup, false, true, true, 0, null);

			// redraw the scene
			sceneControl2D.PresenterScene.RewriteScene(scene, true);
			// The zoom runs after the rewrite so the view fits the new section.
			sceneControl2D.PresenterScene.ZoomAll(1);
		}

		private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Switching to the 2D view tab draws the section. RefreshScene ignores any other
			// selection.
			RefreshScene();
		}


		#endregion Private methods




	}
}

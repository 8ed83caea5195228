/*
 * Hosts a 2D scene control for a ReinfCoverVM view model. Setting the model assigns it as
 * DataContext, and when the control loads, the view model's Scene is drawn and zoomed to fit.
 * Commit hands saving to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using CI.BasicTypes;
using CI.CommonUI;
using GALVENO.ReinfSectPresenter;
using CI.SceneDrw2D;
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// Interaction logic for ReinfSectionCover.xaml
	/// </summary>
	public partial class ReinfSectionCover : ObjectViewModelControlBase 
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ReinfSectionCover()
		{
            InitializeComponent();
            // Must follow InitializeComponent, since sceneControl2D only exists once the XAML has
            // been loaded.
            this.sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.DoNotWrite;
            DataContextChanged += OnDataContextChanged;
		}		

		/// <summary>
		/// Save any changes when the user is finished with the dialog.
		/// </summary>
		/// <returns>Returns true if successful, otherwise false (e.g. invalid value entered)</returns>
		public override bool Commit()
		{
			// A DataContext that is missing or not a ReinfCoverVM makes Commit return false, and
			// nothing is saved.
			ReinfCoverVM vm = DataContext as ReinfCoverVM;
			if (vm == null) return false;

			return vm.Commit();
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			if (newValue == null) return;
			// A non-null value that is not a ReinfCoverVM becomes null through the as cast, which
			// clears DataContext.
			if (oldValue == newValue) return;
			ReinfCoverVM model = newValue as ReinfCoverVM;
			this.DataContext = model;
		}

		private void RewriteScene()
		{
            Scene2D scene2D = new Scene2D();
            this.sceneControl2D.PresenterScene.RewriteScene(scene2D,true);
			this.sceneControl2D.PresenterScene.ZoomAll(3); 
		}

		private void thisControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.DataContext != null && this.DataContext is ReinfCoverVM)
			{
				// The scene is drawn only if the view model is already bound when the control
				// loads.
				this.sceneControl2D.PresenterScene.RewriteScene((this.DataContext as ReinfCoverVM).Scene, true);
				this.sceneControl2D.PresenterScene.ZoomAll(3);
			}
		}

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}

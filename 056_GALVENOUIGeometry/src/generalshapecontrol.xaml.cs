/*
 * Edits a 2D region: a new model is wrapped in a GeneralShapeVM set as the data context, grid
 * edits reach that view model through handlers wired on load, and each change reruns the
 * centre-of-gravity check that toggles the warning. Commit writes back to the model, then releases
 * the view model.
 */
using CI.Geometry2D;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using CI.ControlLibraryWpf;

namespace GALVENO.UI.Geometry
{
	/// <summary>
	/// Interaction logic for GeneralShapeControl.xaml
	/// </summary>
	public partial class GeneralShapeControl : ObjectViewModelControlBase
	{
		private GeneralShapeVM viewModel;

		public GeneralShapeControl()
		{
			this.InitializeComponent();
		}

		public override bool Commit()
		{
			// Release is skipped when UpdateModel fails, so the view model stays in place and
			// false reports the failure.
			if (this.viewModel.UpdateModel() == false)
			{
				return false;
			}

			this.viewModel.Release();
			return true;
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			// A null or unchanged model keeps the current view model; otherwise a fresh one
			// replaces it.
			if (newValue == null || oldValue == newValue)
			{
				return;
			}

			CI.Geometry2D.IRegion2D region = newValue as CI.Geometry2D.IRegion2D;
			this.viewModel = new GeneralShapeVM(region);
			this.DataContext = this.viewModel;
			CheckCenterOfGravity();
		}

		private void ControlLoaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.viewModel == null)
			{
				return;
			}

			if (this.viewModel.OpeningsClone == null || this.viewModel.OpeningsClone.Count < 1)
			{
				this.EdgeCoverGrid.Visibility = System.Windows.Visibility.Collapsed;
			}

			// Removing before adding keeps a single subscription per handler even if Loaded fires
			// more than once.
			this.viewModel.SceneControl.Loaded -= SceneControlLoaded;
			this.viewModel.SceneControl.Loaded += SceneControlLoaded;

			this.grid.Focus();
			this.grid.ValueChanged -= GridEdit;
			this.grid.MultiEditing -= GridBeginEdit;
			this.grid.MultiEdited -= GridEndEdit;
			this.grid.ValueChanged += GridEdit;
			this.grid.MultiEditing += GridBeginEdit;
			this.grid.MultiEdited += GridEndEdit;
			e.Handled = true;
			CheckCenterOfGravity();

		}

		private void SceneControlLoaded(object sender, System.EventArgs e)
		{
			(sender as SceneControl2D).PresenterScene.ZoomAll();
		}

		private void GridEdit(object sender, System.EventArgs e)
		{
			this.viewModel.GridEdit();
			CheckCenterOfGravity();

		}

		private void GridEndEdit(object sender, System.EventArgs e)
		{
			this.viewModel.EndEdit();
			CheckCenterOfGravity();
		}

		private void GridBeginEdit(object sender, System.EventArgs e)
		{
			this.viewModel.BeginEdit();
		}

		private void CheckCenterOfGravity()
		{
			bool centerOfGravityOnOutline = false;
			if (this.viewModel != null)
			{
				centerOfGravityOnOutline = this.viewModel.CheckCenterOfGravity();
			}

			// The warning shows whenever the check returns false, including when no view model
			// exists yet.
			this.centerOfGravityWarning.Visibility = centerOfGravityOnOutline ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
		}
	}

}

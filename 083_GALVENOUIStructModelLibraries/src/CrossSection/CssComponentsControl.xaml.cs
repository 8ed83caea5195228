/*
 * Code-behind for the cross-section components panel, which shows or hides its groups of shapes,
 * openings, joints and characteristics from counts and flags on a CssComponentsViewModel. The code
 * here sets these visibilities only in the Loaded handler, and only when the view model reports
 * that it is initialized. Selecting exactly one row in a grid tells the matching opening or joint
 * view model to become the actual one. The general-section button hands editing over to the view
 * model.
 */
using System.Windows;
using System.Windows.Controls;

using CI.DataModel;
using CI.Geometry2D;

using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.StructModel.Libraries.Material;
using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	#region Public

	#region public partial class CssComponentsControl : System.Windows.Controls.UserControl
	/// <summary>
	/// Interaction logic for CssComponentsControl.xaml
	/// </summary>
	public partial class CssComponentsControl : System.Windows.Controls.UserControl
	{
		#region Public

		#region public CssComponentsControl()
		public CssComponentsControl()
		{
			this.InitializeComponent();
		}
		#endregion

		#endregion Public
		
		#region Private

		#region private void UserControl_Loaded(object sender, RoutedEventArgs e)
		/// <summary>
		/// The DataContext is read at load time; a context that is not a CssComponentsViewModel
		/// leaves every group at its XAML visibility and the control enabled.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.DataContext is CssComponentsViewModel)
			{
				CssComponentsViewModel vm = this.DataContext as CssComponentsViewModel;
				// An uninitialized view model leaves all groups as declared in XAML and does not
				// disable the control.
				if (vm.IsInitialized)
				{
					Openings.Visibility = vm.OpeningsCount == 0 ? Visibility.Collapsed : Visibility.Visible;
					OpeningsBorder.Visibility = vm.OpeningsCount == 0 ? Visibility.Collapsed : Visibility.Visible;
					OpeningsGrid.Visibility = vm.OpeningsCount == 0 ? Visibility.Collapsed : Visibility.Visible;

					// Concrete shape rows appear only for a plain section that has at least one
					// concrete shape. For example, 2 concrete shapes with IsCompositeCss true stay
					// collapsed.
					ConcreteCssShape.Visibility = vm.ConcreteShapesCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;
					ConcreteCssShapeBorder.Visibility = vm.ConcreteShapesCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;
					ConcreteCssShapeGrid.Visibility = vm.ConcreteShapesCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;

					// Steel shape rows follow the same rule as concrete, using the steel shape
					// count.
					SteelCssShape.Visibility = vm.SteelShapesCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;
					SteelCssShapeBorder.Visibility = vm.SteelShapesCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;
					SteelCssShapeGrid.Visibility = vm.SteelShapesCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;

					// These are the settings the openings end with. They are hidden when there are
					// none, or when the section is general or composite.
					Openings.Visibility = vm.OpeningsCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;
					OpeningsBorder.Visibility = vm.OpeningsCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;
					OpeningsGrid.Visibility = vm.OpeningsCount == 0 || vm.IsGeneralCss || vm.IsCompositeCss ? Visibility.Collapsed : Visibility.Visible;

					// Joints depend only on their count, so they stay visible for general and
					// composite sections when joints exist.
					Joints.Visibility = vm.JointsCount == 0 ? Visibility.Collapsed : Visibility.Visible;
					JointsBorder.Visibility = vm.JointsCount == 0 ? Visibility.Collapsed : Visibility.Visible;
					JointsGrid.Visibility = vm.JointsCount == 0 ? Visibility.Collapsed : Visibility.Visible;

					// The general-section group is shown exactly when IsGeneralCss is true, and
					// its edit button is shown or hidden with it.
					GeneralCssShape.Visibility = vm.IsGeneralCss ? Visibility.Visible : Visibility.Collapsed;
					GeneralCssShapeBorder.Visibility = vm.IsGeneralCss ? Visibility.Visible : Visibility.Collapsed;
					GeneralCssShapeButton.Visibility = vm.IsGeneralCss ? Visibility.Visible : Visibility.Collapsed;

					// The composite group appears only when IsCompositeCss is true, which is the
					// opposite of the concrete, steel and opening groups.
					CompositeCssShape.Visibility = vm.IsCompositeCss ? Visibility.Visible : Visibility.Collapsed;
					CompositeCssShapeBorder.Visibility = vm.IsCompositeCss ? Visibility.Visible : Visibility.Collapsed;
					CompositeCssShapeGrid.Visibility = vm.IsCompositeCss ? Visibility.Visible : Visibility.Collapsed;

					Joints.Visibility = vm.JointsCount == 0 ? Visibility.Collapsed : Visibility.Visible;
					JointsBorder.Visibility = vm.JointsCount == 0 ? Visibility.Collapsed : Visibility.Visible;
					JointsGrid.Visibility = vm.JointsCount == 0 ? Visibility.Collapsed : Visibility.Visible;

					// Centroidal characteristics are made visible in every initialized case.
					CentroidalCharacteristicsText.Visibility = Visibility.Visible;
					CentroidalCharacteristicsBorder.Visibility = Visibility.Visible;
					// When the origin lies at the center of gravity, the origin characteristics
					// are hidden, so only the centroidal set remains.
					if (vm.IsOriginInCenterOfGravity)
					{
						OriginCharacteristicsText.Visibility = Visibility.Collapsed;
						OriginCharacteristicsBorder.Visibility = Visibility.Collapsed;
						CentroidalCharacteristicsText.Visibility = Visibility.Visible;
						CentroidalCharacteristicsBorder.Visibility = Visibility.Visible;
					}

					// DisableWholeCtrl disables the whole control, including the general-section
					// button; nothing in this code enables it again.
					if (vm.DisableWholeCtrl)
						IsEnabled = false;
				}
			}
		}
		#endregion private void UserControl_Loaded(object sender, RoutedEventArgs e)

		#region private void GridSelectionChanged(object sender, SelectionChangedEventArgs e)
		private void GridSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only a change that adds exactly one row acts; a multi-row change or a pure
			// deselection does nothing.
			if (e.AddedItems.Count == 1)
			{
				if (e.AddedItems[0] is CssOpeningViewModel)
				{
					(e.AddedItems[0] as CssOpeningViewModel).ChangeActualOpening();
				}
				else if (e.AddedItems[0] is CssJointViewModel)
				{
					(e.AddedItems[0] as CssJointViewModel).ChangeActualJoint();
				}
			}

			// The event is marked handled in every case, so the selection change does not bubble
			// to parent selectors.
			e.Handled = true;
		}
		#endregion private void GridSelectionChanged(object sender, SelectionChangedEventArgs e)

		#region private void GeneralCssShapeButton_Click(object sender, RoutedEventArgs e)
		/// <summary>
		/// Does nothing when the DataContext is not a CssComponentsViewModel.
		/// </summary>
		private void GeneralCssShapeButton_Click(object sender, RoutedEventArgs e)
		{
			CssComponentsViewModel vm = this.DataContext as CssComponentsViewModel;
			if (vm != null)
				vm.EditGeneralCss();
		}
		#endregion

		#endregion Private
	}
	#endregion
	#endregion Public
}

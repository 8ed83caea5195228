/*
 * Ribbon group whose Loaded handler rebuilds the new-set gallery: it adds all eight set kinds,
 * then removes the kinds that the view model's protection checks or the project code rule out.
 */
namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.BasicData
{
	using System.Collections.Generic;
	using System.Windows;
	using Fluent;
	using GALVENO.UI.Concrete.SingleCheckProject.Section;
	using GALVENO.UI.Concrete.ServicePoint;
	using GALVENO.UI.DataProvider;

	public partial class GroupSet : RibbonGroupBox
	{
		public GroupSet()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Nastavení dostupných typů SetIndef podle designového kódu a rozhraní
		/// </summary>
		private void RibbonGroupBox_Loaded(object sender, RoutedEventArgs e)
		{
			var newSetItems = this.galery.Items;
			// Clearing first keeps repeated Loaded events from duplicating items.
			newSetItems.Clear();
			newSetItems.Add(this.newBeam);
			newSetItems.Add(this.newColumn);
			newSetItems.Add(this.newSlab);
			newSetItems.Add(this.newSlabTwoWay);
			newSetItems.Add(this.newSlabTwoWayShellWall);
			newSetItems.Add(this.newSlabTwoWayPlate);
			newSetItems.Add(this.newSlabTwoWayWall);
			newSetItems.Add(this.newSlabTwoWayDeepBeam);

			var viewModel = DataContext as SingleCheckViewModel;
			// Without a SingleCheckViewModel, all eight kinds stay in the gallery.
			if (viewModel != null)
			{
				if (!viewModel.Protection1D())
				{
					newSetItems.Remove(this.newSlab);
					newSetItems.Remove(this.newColumn);
					newSetItems.Remove(this.newBeam);
				}

				if (viewModel.Project != null)
				{
					// Italy drops the deep beam even when the 2D check passes; for example, Italy
					// with both checks passing ends with seven items.
					if (!viewModel.Protection2D() || viewModel.Project.ProjectData.Code == GALVENO.Code.CountryCode.Italy)
					{
						newSetItems.Remove(this.newSlabTwoWayDeepBeam);
					}
					else if (viewModel.Protection2D() && !newSetItems.Contains(this.newSlabTwoWayDeepBeam))
					{
						newSetItems.Add(this.newSlabTwoWayDeepBeam);
					}
				}

				if (!viewModel.Protection2D())
				{
					newSetItems.Remove(this.newSlabTwoWayWall);
					newSetItems.Remove(this.newSlabTwoWayPlate);
					newSetItems.Remove(this.newSlabTwoWayShellWall);
					newSetItems.Remove(this.newSlabTwoWay);
				}
				// Remove does nothing for an item that is already gone, so this rule can overlap
				// the 1D rule above without error.
				if (viewModel.Project != null && viewModel.Project.ProjectData.Code == GALVENO.Code.CountryCode.Slovakia)
				{
					newSetItems.Remove(this.newColumn);
				}
			}
		}
	}
}

/*
 * Exposes the visibility of three named dock regions as bindable boolean properties on top of the
 * DockController base. Each setter writes through SetRegionVisibility and then raises its own
 * change notification, while each getter reads the current state back from GetRegionVisibility.
 */
using GALVENO.UI.Common;
using Prism.Regions;


namespace GALVENO.UI.Services.Prestress
{
	internal class TendonDesignerDockController : DockController
	{
		public TendonDesignerDockController(IRegionManager manager) : base(manager, null, null)
		{
			// Removing the handler before adding it keeps at most one subscription, so each
			// notification is re-raised once.
			PropertyChanged -= ConcreteDockController_PropertyChanged;
			PropertyChanged += ConcreteDockController_PropertyChanged;
		}



		public bool IsNavigatorVisible
		{
			get
			{
				return GetRegionVisibility("NavigatorRegion");
			}

			set
			{
				SetRegionVisibility("NavigatorRegion", value);
				OnPropertyChanged(nameof(IsNavigatorVisible));
			}
		}



		public bool IsDataVisible
		{
			get
			{
				return GetRegionVisibility("DataRegion");
			}

			set
			{
				SetRegionVisibility("DataRegion", value);
				OnPropertyChanged(nameof(IsDataVisible));
			}
		}



		public bool IsInfoVisible
		{
			get
			{
				return GetRegionVisibility("InfoRegion");
			}

			set
			{
				SetRegionVisibility("InfoRegion", value);
				OnPropertyChanged(nameof(IsInfoVisible));
			}
		}



		private void ConcreteDockController_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// A "Regions" change can alter any region's state, so all three properties re-notify
			// and bound views re-read them.
			if (e.PropertyName == "Regions")
			{
				OnPropertyChanged(nameof(IsNavigatorVisible));
				OnPropertyChanged(nameof(IsDataVisible));
				OnPropertyChanged(nameof(IsInfoVisible));
			}
		}
	}
}

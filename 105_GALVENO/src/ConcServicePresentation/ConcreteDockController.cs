/*
 * Dock controller that exposes the visibility of four named Prism regions as bindable bool
 * properties. Each setter passes the value to the base class's SetRegionVisibility and then raises
 * its own change notification. When the base class raises "Regions", the handler re-raises it as
 * changes to the navigator, data and info flags.
 */
using GALVENO.ConcServicePresentation;
using GALVENO.UI.Common;
using AvalonDock;
using Prism.Regions;
using System.ComponentModel;

namespace GALVENO.ConcServicePresentation
{
    public class ConcreteDockController : DockController
    {
       
        public ConcreteDockController(IRegionManager manager,
            ILayoutDefault layoutDefault, DockingManager dockMngr)
            : base(manager, layoutDefault, dockMngr) {
            PropertyChanged -= ConcreteDockController_PropertyChanged;
            PropertyChanged += ConcreteDockController_PropertyChanged;
        }

        /// <summary>
        /// The getter asks the region each time rather than reading a stored field, so it reports
        /// the current docking state.
        /// </summary>
        public bool IsMainVisible {
            get { return GetRegionVisibility("MainRegion"); }
            set {
                SetRegionVisibility("MainRegion", value);
                OnPropertyChanged("IsMainVisible");
            }
        }

        public bool IsNavigatorVisible {
            get { return GetRegionVisibility("NavigatorRegion"); }
            set {
                SetRegionVisibility("NavigatorRegion", value);
                OnPropertyChanged("IsNavigatorVisible");
            }
        }

        public bool IsDataVisible {
            get { return GetRegionVisibility("DataRegion"); }
            set {
                SetRegionVisibility("DataRegion", value);
                OnPropertyChanged("IsDataVisible");
            }
        }

        /// <summary>
        /// The info flag is backed by the region named PropertyRegion.
        /// </summary>
        public bool IsInfoVisible {
            get { return GetRegionVisibility("PropertyRegion"); }
            set {
                SetRegionVisibility("PropertyRegion", value);
                OnPropertyChanged("IsInfoVisible");
            }
        }

        public string RestoreLayoutToolTip {
            get { return GALVENO.UI.Concrete.ServicePoint.SingleCheckViewModel.RestoreLayoutToolTip; }
        }

        /// <summary>
        /// IsMainVisible is not re-raised here, so bindings to it update only through its own
        /// setter.
        /// </summary>
        private void ConcreteDockController_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "Regions") {
                OnPropertyChanged("IsNavigatorVisible");
                OnPropertyChanged("IsDataVisible");
                OnPropertyChanged("IsInfoVisible");
            }
        }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using AvalonDock;
using Prism.Commands;
using Prism.Regions;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// Shows and hides the dock panes that hold the program's regions, and keeps the layout of the
    /// docking manager in the user settings.
    /// </summary>
    public class DockController : INotifyPropertyChanged
    {
        private readonly ILayoutDefault layoutDefault;

        private readonly DockingManager dockMngr;

        private IRegionManager regions;

        public DockController()
            : this(null, null, null)
        {
        }

        public DockController(IRegionManager manager, ILayoutDefault layoutDefault, DockingManager dockMngr)
        {
            this.regions = manager;
            this.layoutDefault = layoutDefault;
            this.dockMngr = dockMngr;
            this.SaveLayoutCommand = new DelegateCommand(this.SaveLayout, this.CanKeepLayout);
            this.RestoreLayoutCommand = new DelegateCommand(this.RestoreLayout, this.CanKeepLayout);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The region manager whose regions are shown and hidden.
        /// </summary>
        public IRegionManager Regions
        {
            get => this.regions;
            set
            {
                this.regions = value;
                this.OnPropertyChanged(nameof(Regions));
            }
        }

        /// <summary>
        /// Writes the layout of the panes into the user settings.
        /// </summary>
        public ICommand SaveLayoutCommand { get; }

        /// <summary>
        /// Lays the panes out as the user left them, or as shipped where the user wants that or
        /// left none.
        /// </summary>
        public ICommand RestoreLayoutCommand { get; }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Whether a pane that holds a view of the region is shown.
        /// </summary>
        protected bool GetRegionVisibility(string regionName)
        {
            return this.RegionHosts(regionName).Any(h => h.Visibility == Visibility.Visible);
        }

        protected void SetRegionVisibility(string regionName, bool visible)
        {
            foreach (UIElement host in this.RegionHosts(regionName))
            {
                host.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private IEnumerable<UIElement> RegionHosts(string regionName)
        {
            if (this.regions == null || !this.regions.Regions.ContainsRegionWithName(regionName))
            {
                return Enumerable.Empty<UIElement>();
            }

            return this.regions.Regions[regionName].Views.OfType<DependencyObject>().Select(Host).OfType<UIElement>().Distinct().ToList();
        }

        /// <summary>
        /// The dock content that holds the view, or the view itself where it stands in none.
        /// </summary>
        private static DependencyObject Host(DependencyObject view)
        {
            for (DependencyObject node = view; node != null; node = LogicalTreeHelper.GetParent(node))
            {
                if (node is ManagedContent)
                {
                    return node;
                }
            }

            return view;
        }

        private bool CanKeepLayout()
        {
            return this.dockMngr != null && this.layoutDefault != null;
        }

        private void SaveLayout()
        {
            using (var writer = new StringWriter())
            {
                this.dockMngr.SaveLayout(writer);
                this.layoutDefault.AppLayout = writer.ToString();
            }

            this.layoutDefault.Save();
        }

        private void RestoreLayout()
        {
            string layout = this.layoutDefault.UserWantsDefaultLayer || string.IsNullOrEmpty(this.layoutDefault.AppLayout)
                ? this.layoutDefault.AppLayoutDefault
                : this.layoutDefault.AppLayout;
            if (string.IsNullOrEmpty(layout))
            {
                return;
            }

            using (var reader = new StringReader(layout))
            {
                this.dockMngr.RestoreLayout(reader);
            }

            // The panes' visibilities are read again.
            this.OnPropertyChanged(nameof(Regions));
        }
    }
}

/*
 * Presents one Region as a strip of tabs: the first wraps the region's Outline, is labelled Ring
 * and cannot be deleted, and each later tab wraps one entry of PolylineList. Tabs call back into
 * this view model to insert a tab after themselves or remove themselves. The selected tab is
 * tracked so that every tab can recompute its button visibility. EditEnded from any polyline view
 * model is forwarded as this view model's own EditEnded. UpdateModel writes the tabs back into the
 * region and rebuilds PolylineList in tab order.
 */
using SyneLin.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace SyneLin.GeometricItems
{
    public class RegionViewModel : ViewModelBase
    {
        private readonly IUnitsProvider unitsProvider;
        private readonly Region model;

        private TabViewModel selectedTab;
        private ObservableCollection<TabViewModel> tabs;

        public event EventHandler EditEnded;

        public RegionViewModel(Region model, IUnitsProvider unitsProvider)
        {
            this.unitsProvider = unitsProvider;
            this.model = model;
            this.Initialize();
        }

        public TabViewModel SelectedTab
        {
            get
            {
                return this.selectedTab;
            }

            set
            {
                // The old tab's flag is cleared before the new one is set, so at most one tab
                // reports IsSelected. Null is accepted, as RemoveTab passes it when no tabs
                // remain.
                if (this.selectedTab != null)
                {
                    this.selectedTab.IsSelected = false;
                }

                this.selectedTab = value;

                if (this.selectedTab != null)
                {
                    this.selectedTab.IsSelected = true;
                }

                this.OnPropertyChanged("SelectedTab");
                // An empty property name makes bindings re-read every property of each tab.
                // AddButtonVisibility depends on a tab's position rather than its own selection,
                // so tabs whose IsSelected did not change still need this refresh.
                this.RefreshItems();
            }
        }

        public ObservableCollection<TabViewModel> Tabs
        {
            get
            {
                // The collection is created on first read, so this getter returns null only if the
                // setter was given null.
                if (this.tabs == null)
                {
                    this.tabs = new ObservableCollection<TabViewModel>();
                }

                return this.tabs;
            }

            set
            {
                if (this.tabs != value)
                {
                    this.tabs = value;
                    this.OnPropertyChanged("Tabs");
                }
            }
        }

        internal Region Model
        {
            get
            {
                return this.model;
            }
        }

        public void UpdateModel()
        {
            // Tabs[0] wraps model.Outline itself (see Initialize), so it is updated in place and
            // kept out of PolylineList. The list is then rebuilt from tab 1 onward, so removed
            // tabs drop out and the tab order becomes the list order.
            this.Tabs[0].Content.UpdateModel();
            this.model.PolylineList.Clear();

            for (int i = 1; i < this.Tabs.Count; i++)
            {
                PolylineViewModel polyline = this.Tabs[i].Content;
                polyline.UpdateModel();
                this.model.PolylineList.Add(polyline.Model);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                // Each content's EditEnded handler, added in CreatePolylineViewModel, is removed
                // before its tab is disposed.
                foreach (TabViewModel item in this.Tabs)
                {
                    this.UnSubscribePropertyChanged(item.Content);
                    item.Dispose();
                }
            }
        }

        internal void InsertNewTab(TabViewModel sender)
        {
            TabViewModel newTabItem = this.CreateNewItem(true);

            // The number is the tab count before insertion: with Ring and Polyline 1 present, the
            // new tab is Polyline 2. Because new tabs go after the sender, headers need not stay
            // in order along the strip.
            newTabItem.Header = "Polyline " + this.Tabs.Count.ToString();
            PolylineViewModel polyline = this.CreatePolylineViewModel(new Polyline(8));
            newTabItem.Content = polyline;

            if (sender != null)
            {
                // A sender missing from Tabs gives IndexOf -1, so the new tab goes to index 0.
                int index = this.Tabs.IndexOf(sender) + 1;
                this.Tabs.Insert(index, newTabItem);
            }
            else
            {
                this.Tabs.Add(newTabItem);
            }

            // Selecting last runs RefreshItems after the insert, so the tab that used to be last
            // hides its add button.
            this.SelectedTab = newTabItem;
        }

        internal void RemoveTab(TabViewModel tabItem)
        {
            // The handler is removed before the tab leaves the list, so a later edit in the
            // disposed polyline no longer reaches this view model.
            this.UnSubscribePropertyChanged(tabItem.Content);
            int index = this.Tabs.IndexOf(tabItem);
            bool tabWasBeingDisplayed = this.Tabs.Remove(tabItem);
            if (tabWasBeingDisplayed && this.selectedTab == tabItem)
            {
                // The tab to the left is selected: removing P2 at index 2 of [Ring, P1, P2]
                // selects P1. Removing index 0 gives Math.Max(0, -1) = 0, the new first tab.
                this.SelectedTab = this.Tabs.Count > 0 ? this.Tabs[Math.Max(0, index - 1)] : null;
            }

            tabItem.Dispose();

            // A removal is reported like any polyline edit.
            this.NotifyEditEnded();
        }

        private TabViewModel CreateNewItem(bool canBeDeleted)
        {
            var viewModel = new TabViewModel(this, canBeDeleted);
            return viewModel;
        }

        private void RefreshItems()
        {
            foreach (TabViewModel item in this.Tabs)
            {
                item.OnPropertyChanged(string.Empty);
            }
        }

        private void SubscribeEditEnded(PolylineViewModel item)
        {
            item.EditEnded += (this.OnPolylineEditEnded);
        }

        private void UnSubscribePropertyChanged(PolylineViewModel item)
        {
            item.EditEnded -= (this.OnPolylineEditEnded);
        }

        private void OnPolylineEditEnded(object sender, EventArgs e)
        {
            this.NotifyEditEnded();
        }

        private void NotifyEditEnded()
        {
            // The delegate is copied to a local so that an unsubscription between the null check
            // and the call cannot leave it null.
            EventHandler handler = this.EditEnded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Initialize()
        {
            // The Ring tab is built over the Outline object itself, which is why UpdateModel
            // treats Tabs[0] separately.
            PolylineViewModel polyline = this.CreatePolylineViewModel(this.model.Outline);
            TabViewModel newTab = this.CreateNewItem(false);
            newTab.Header = "Ring";
            newTab.Content = polyline;
            this.Tabs.Add(newTab);
            // It is selected before the polyline tabs are added, so the Ring tab starts out as the
            // selected one.
            this.SelectedTab = newTab;

            if (this.model.PolylineList != null)
            {
                int index = 1;
                foreach (Polyline item in this.model.PolylineList)
                {
                    polyline = this.CreatePolylineViewModel(item);
                    newTab = this.CreateNewItem(true);
                    // Headers count from 1 in list order: a list of two polylines gives Polyline 1
                    // and Polyline 2.
                    newTab.Header = "Polyline " + index++;
                    newTab.Content = polyline;
                    this.Tabs.Add(newTab);
                }
            }
            else
            {
                // A missing list is replaced with an empty one, so UpdateModel can Clear and Add
                // without a null check.
                this.model.PolylineList = new List<Polyline>();
            }
        }

        private PolylineViewModel CreatePolylineViewModel(Polyline model)
        {
            PolylineViewModel polyline = new PolylineViewModel(model, unitsProvider);
            // Every polyline view model is subscribed here. RemoveTab and Dispose remove the same
            // handler.
            this.SubscribeEditEnded(polyline);
            return polyline;
        }
    }
}

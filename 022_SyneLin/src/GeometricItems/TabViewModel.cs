/*
 * Represents one tab of a RegionViewModel: a header, the PolylineViewModel it shows, and commands
 * that call back into the owner to insert a tab after this one or remove this one. Button
 * visibility is derived from the owner's tab list and this tab's selection.
 */
using System.Linq;
using Telerik.Windows.Controls;

namespace SyneLin.GeometricItems
{
    public class TabViewModel : ViewModelBase
    {
        private readonly RegionViewModel mainViewModel;
        private readonly bool canBeDeleted;

        private bool selected;

        public TabViewModel(RegionViewModel mainViewModel, bool canBeDeleted)
        {

            this.mainViewModel = mainViewModel;
            this.canBeDeleted = canBeDeleted;
            this.AddTabCommand = new DelegateCommand((a) => this.mainViewModel.InsertNewTab(this));
            // Removal can run only for deletable tabs; the Ring tab is created with canBeDeleted
            // false.
            this.RemoveTabCommand = new DelegateCommand((a) => this.mainViewModel.RemoveTab(this), (a) => this.canBeDeleted);
        }

        public string Header { get; set; }

        public PolylineViewModel Content { get; set; }

        public System.Windows.Visibility AddButtonVisibility
        {
            get
            {
                // Only the last tab shows the add button. This reads the owner's list, so it
                // updates only when a change is raised on this tab, as RefreshItems does.
                return (this.mainViewModel.Tabs.LastOrDefault() != this) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

            }
        }

        public System.Windows.Visibility DeleteButtonVisibility
        {
            get
            {
                // The delete button shows only on the selected tab, and only if that tab is
                // deletable.
                return (!this.canBeDeleted || !this.IsSelected) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            }
        }

        public bool IsSelected
        {

            get
            {
                return this.selected;
            }

            set
            {
                if (this.selected != value)
                {
                    // Both visibility values depend on selection, so they are re-announced with
                    // it.
                    this.selected = value;
                    this.OnPropertyChanged("IsSelected");
                    this.OnPropertyChanged("AddButtonVisibility");
                    this.OnPropertyChanged("DeleteButtonVisibility");
                }
            }
        }

        public DelegateCommand AddTabCommand { get; set; }

        public DelegateCommand RemoveTabCommand { get; set; }
    }
}

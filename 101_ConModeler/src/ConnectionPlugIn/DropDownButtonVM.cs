/*
 * Drives a control that shows either one plain button or a drop-down list, depending on how many
 * items it holds. Assigning ListItemsSource recomputes the three visibilities. A button click and
 * a list selection both end in the externally set Command, carrying the chosen item. If Command is
 * null, both do nothing.
 */
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ConModeler.ConnectionPlugIn
{
    public class DropDownButtonVM : BindableBase
    {
        public DropDownButtonVM()
        {
            // Replacing the initial null with an empty list counts as a change, so
            // UpdateDropDownButton runs and the control starts collapsed.
            this.ListItemsSource = new List<object>();

            this.SelectionChangeCommand = new DelegateCommand<object>(OnSelectionChanged);
            this.ButtonClickCommand = new DelegateCommand(OnButtonClicked);
        }

        #region public properties
        private IEnumerable<object> _listItemsSource;
        public IEnumerable<object> ListItemsSource
        {
            get
            {
                return this._listItemsSource;
            }

            set
            {
                // Visibilities refresh only when SetProperty reports a new value, so mutating the
                // same instance doesn't update them. The value must not be null, because
                // UpdateDropDownButton enumerates it.
                if (SetProperty(ref this._listItemsSource, value))
                {
                    UpdateDropDownButton();
                }
            }
        }

        private Visibility _dropDownButtonVisibility;
        public Visibility DropDownButtonVisibility
        {
            get
            {
                return _dropDownButtonVisibility;
            }

            set
            {
                SetProperty(ref _dropDownButtonVisibility, value);
            }
        }

        private Visibility _buttonVisibility;
        public Visibility ButtonVisibility
        {
            get
            {
                return _buttonVisibility;
            }

            set
            {
                SetProperty(ref _buttonVisibility, value);
            }
        }

        private bool _isDropDownOpen;
        public bool IsDropDownOpen
        {
            get
            {
                return _isDropDownOpen;
            }

            set
            {
                SetProperty(ref _isDropDownOpen, value);
            }
        }

        private Visibility _controlVisibility;
        public Visibility ControlVisibility
        {
            get
            {
                return _controlVisibility;
            }

            set
            {
                SetProperty(ref _controlVisibility, value);
            }
        }

        #endregion
        #region commands
        /// <summary>
        /// Set by the owner; it receives the item from both the button and the list.
        /// </summary>
        public ICommand Command { get; set; }

        public DelegateCommand<object> SelectionChangeCommand
        {
            get;
            set;
        }


        private void OnSelectionChanged(object selectedItem)
        {
            // The list is closed before executing, so the popup shuts even when Command is null.
            IsDropDownOpen = false;
            Command?.Execute(selectedItem);
        }

        public DelegateCommand ButtonClickCommand
        {
            get;
            set;
        }


        private void OnButtonClicked()
        {
            // The plain button is visible only when the list holds exactly one item, and that item
            // is passed here.
            Command?.Execute(ListItemsSource.First());
        }

        /// <summary>
        /// Examples: 0 items collapse everything; 1 item shows the control and the plain button; 3
        /// items show the control and the drop-down and collapse the plain button.
        /// </summary>
        private void UpdateDropDownButton()
        {
            if (this.ListItemsSource.Count() == 0)
            {
                this.ControlVisibility = Visibility.Collapsed;
                this.DropDownButtonVisibility = Visibility.Collapsed;
                this.ButtonVisibility = Visibility.Collapsed;
            }

            else
            {
                this.ControlVisibility = Visibility.Visible;

                if (this.ListItemsSource.Count() > 1)
                {
                    this.DropDownButtonVisibility = Visibility.Visible;
                    this.ButtonVisibility = Visibility.Collapsed;
                }
                else
                {
                    this.DropDownButtonVisibility = Visibility.Collapsed;
                    this.ButtonVisibility = Visibility.Visible;
                }
            }
        }
        #endregion
    }
}

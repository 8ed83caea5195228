/*
 * A WPF panel that hosts two supplied views and lets the user create a new cross-section in the
 * current library. Its container storage and library controller come from ancestors through
 * inherited dependency properties, while UnityContainer has to be set by whoever creates the
 * panel. On Loaded, each hosted view's DataContext is bound to the panel's own. The button opens
 * the editor dialog only when the controller is a CrossSectionLibraryVM, and it adds the
 * cross-section after a confirmed, valid edit.
 */
using CI.DataModel;
using GALVENO.LibrariesPresentationControler.EditCrossSection;
using GALVENO.StructModel.Libraries;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.StructModel.Libraries.LibraryUI
{
    /// <summary>
    /// Interaction logic for CssProjectLibraryControl.xaml
    /// </summary>
    public partial class CssProjectLibraryControl : UserControl
    {
        /// <summary>
        /// AddOwner with Inherits lets a value set on any ancestor flow down to this control and
        /// its children without an explicit binding.
        /// </summary>
        public static readonly DependencyProperty ContainerStorageProperty = GALVENO.UI.Common.WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(CssProjectLibraryControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Inherited the same way; Button_Click reads it to decide whether the editor opens.
        /// </summary>
        public static readonly DependencyProperty LibraryControllerProperty = GALVENO.UI.Common.WpfModelItemHelper.LibraryControllerProperty.AddOwner(typeof(CssProjectLibraryControl),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public CssProjectLibraryControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The first two views fill contentControl1 and contentControl2 here, before
        /// UserControl_Loaded binds their DataContext.
        /// </summary>
        public CssProjectLibraryControl(UserControl content1, UserControl content2, UserControl content3)
        {
            InitializeComponent();
            contentControl1.Content = content1;
            contentControl2.Content = content2;
        }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        public IContainerStorage ContainerStorage
        {
            get
            {
                return (IContainerStorage)GetValue(ContainerStorageProperty);
            }
            set
            {
                SetValue(ContainerStorageProperty, value);
            }
        }

        public ILibraryController LibraryController
        {
            get
            {
                return (ILibraryController)GetValue(LibraryControllerProperty);
            }
            set
            {
                SetValue(LibraryControllerProperty, value);
            }
        }
        /// <summary>
        /// This is a plain CLR property, so it is not inherited and stays null unless the creator
        /// assigns it; it is handed to the editor dialog.
        /// </summary>
        public Unity.IUnityContainer UnityContainer { get; set; }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The binding path "DataContext" with this panel as its source gives each hosted view
            // the same context as this panel.
            Binding bindingContext = new Binding("DataContext") { Source = this };

            if (this.contentControl1.Content != null)
            {
                BindingExpressionBase bindingExpr = (this.contentControl1.Content as Control).SetBinding(Control.DataContextProperty, bindingContext);
            }

            // The second view gets its own Binding object with the same source and path as the
            // first.
            Binding bindingContext2 = new Binding("DataContext") { Source = this };
            if (this.contentControl2.Content != null)
            {
                BindingExpressionBase bindingExpr = (this.contentControl2.Content as Control).SetBinding(Control.DataContextProperty, bindingContext2);
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ILibraryController csLibraryVM = this.LibraryController;
            // Only a CrossSectionLibraryVM opens the editor; a null controller or any other
            // controller type makes the click do nothing.
            if (csLibraryVM is CrossSectionLibraryVM)
            {
                CrossSectionLibraryVM cssVM = this.LibraryController as CrossSectionLibraryVM;
                if (cssVM != null)
                {
                    ShowEditorWindow(cssVM);
                }
            }
        }

        private void ShowEditorWindow(CrossSectionLibraryVM cssVM)
        {
            Window parentWin = Window.GetWindow(this);
            // The dialog works on the view model's CrossSectionControll, so the edits it makes are
            // read back from that object after it closes.
            var dlg = new EditCrossSectionDlg(this.UnityContainer, this.DataContext, this.ContainerStorage, cssVM.CrossSectionControll, false, null, parentWin);
            dlg.DataContext = this.DataContext;
            dlg.UnityContainer = this.UnityContainer;
            bool? result = dlg.ShowDialog();
            // Only a true result, meaning the dialog was confirmed, leads on; false or null leaves
            // the library unchanged, and even after a true result the cross-section is added only
            // if the edited control reports itself valid.
            if (result.HasValue)
            {
                if (result == true)
                {
                    if (cssVM.CrossSectionControll.IsValid)
                    {
                        cssVM.AddNewCrossSection(null, null);
                    }
                }
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Remembers the last selected item between SelectionChanged calls.
        /// </summary>
        object lastSelectedItem = null;
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listbox1 = sender as ListBox;
            // The first non-null selection is only recorded, without scrolling; for example,
            // picking A records A, and picking B afterwards scrolls B into view.
            if (lastSelectedItem == null)
            {
                lastSelectedItem = listbox1.SelectedItem;
                return;
            }
            if (listbox1.SelectedItem != lastSelectedItem)
            {
                lastSelectedItem = listbox1.SelectedItem;
                listbox1.ScrollIntoView(listbox1.SelectedItem);
            }
        }
    }

}

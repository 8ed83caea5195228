/*
 * Wraps a combo box and an edit button so the user can pick a model item of one type for a
 * property of the data context. The static constructor registers or adopts the dependency
 * properties. Changes to the data context, container storage or item type, plus the Loaded event,
 * all lead into SetItemsSourceFromContStorage. That method binds the combo's selection two-way to
 * the data context's property path and fills the list from the storage container for the item
 * type. It also mirrors the selection into the edit button's Tag. The edit button opens the
 * library dialog through the library controller and writes the picked item back to the bound
 * property.
 */
using CI.Common.Model;
using CI.DataModel;
using GALVENO.StructModel.Libraries;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Config;
using GALVENO.UI.StructModel.Libraries.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace GALVENO.UI.StructModel.Libraries.Controls
{
    /// <summary>
    /// Interaction logic for LibraryComboBox.xaml
    /// </summary>
    public partial class LibraryComboBox : UserControl, IDisposable
    {
        /// <summary>
        /// Type of model items that shoudl be show
        /// </summary>
        public static readonly DependencyProperty ItemTypeProperty;

        /// <summary>
        /// Defines the types of model items live library shows in the combo.
        /// </summary>
        public static readonly DependencyProperty ItemTypeFilterProperty;

        /// <summary>
        /// Container storage with all model item that should be shown
        /// </summary>
        public static readonly DependencyProperty ContainerStorageProperty;

        /// <summary>
        /// Library controller
        /// </summary>
        public static readonly DependencyProperty LibraryControllerProperty;

        /// <summary>
        /// Name of property with a model item which the combo box manages
        /// </summary>
        public static readonly DependencyProperty PropertyPathProperty;

        /// <summary>
        /// Name of a property which represent text of the model item in the combo box
        /// </summary>
        public static readonly DependencyProperty DisplayPropertyPathProperty;

        /// <summary>
        /// Define minimum width of Combo box
        /// </summary>
        public static readonly DependencyProperty ComboMinWidthProperty;

        /// <summary>
        /// Flag for read only mode - can edit but can not select another item
        /// </summary>
        public static readonly DependencyProperty ReadOnlyModeProperty;

        /// <summary>
        /// Set by the first Dispose(true), so later calls do nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// The storage container that currently feeds the list and has this control subscribed to
        /// its CollectionChanged. It is kept so the handler can be detached before switching
        /// containers, on disposal, or when the data context goes away.
        /// </summary>
        private IContainer container {
            get; set;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public LibraryComboBox()
        {
            InitializeComponent();

            // Rebinding also runs when the data context changes, because the selection binding
            // takes DataContext as an explicit source instead of inheriting it.
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Controls's resource initializer
        /// </summary>
        static LibraryComboBox()
        {
            // Adopting the shared properties with Inherits lets a storage, controller or read-only
            // flag set on an ancestor reach every combo below it. Only storage and read-only
            // changes have callbacks here, so a new controller is only read at the next edit
            // click.
            ContainerStorageProperty = WpfModelItemHelper.ContainerStorageProperty.AddOwner(
    typeof(LibraryComboBox), new FrameworkPropertyMetadata(null,
        FrameworkPropertyMetadataOptions.Inherits, OnContainerStorageChange));

            LibraryControllerProperty = WpfModelItemHelper.LibraryControllerProperty.AddOwner(
typeof(LibraryComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

            // PropertyPath and DisplayPropertyPath have no callbacks, so a change takes effect
            // only the next time one of the rebinding triggers runs.
            PropertyPathProperty = DependencyProperty.Register("PropertyPath", typeof(string), typeof(LibraryComboBox));

            DisplayPropertyPathProperty = DependencyProperty.Register("DisplayPropertyPath", typeof(string), typeof(LibraryComboBox));

            ItemTypeProperty = DependencyProperty.Register("ItemType", typeof(Type),
                typeof(LibraryComboBox), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsMeasure,
                new PropertyChangedCallback(OnItemTypeChanged)));

            ItemTypeFilterProperty = DependencyProperty.Register("ItemTypeFilter", typeof(IEnumerable<Type>), typeof(LibraryComboBox));

            // Registered without metadata, so the width defaults to 0.
            ComboMinWidthProperty = DependencyProperty.Register("ComboMinWidth", typeof(double), typeof(LibraryComboBox));
            
            ReadOnlyModeProperty = WpfModelItemHelper.ReadOnlyModeProperty.AddOwner(
    typeof(LibraryComboBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, OnReadOnlyModeChange));
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches both event handlers and clears the values that hold the data context,
        /// controller, filter and storage. With disposing false, only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources.
                    DataContextChanged -= OnDataContextChanged;
                    if (this.container != null)
                    {
                        container.CollectionChanged -= LibraryComboBoxCollectionChanged;
                    }
                    SetValue(DataContextProperty, null);
                    AvailableItems.DataContext = null;
                    SetValue(LibraryControllerProperty, null);
                    SetValue(ItemTypeFilterProperty, null);
                    // Clearing the storage fires its change callback, which returns at once
                    // because the storage is now null.
                    SetValue(ContainerStorageProperty, null);
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        /// <summary>
        /// ItemType property
        /// </summary>
        public Type ItemType
        {
            get { return (Type)GetValue(ItemTypeProperty); }
            set { SetValue(ItemTypeProperty, value); }
        }

        /// <summary>
        /// Defines the types of model items the control should show.
        /// The value can be assigned imidietly or it can be assigned a collection type that supports IsReadOnly and notify it changes.
        /// Warning: The type should not be ualued after the control has been initialized.
        /// </summary>
        public IEnumerable<Type> ItemTypeFilter
        {
            get { return (IEnumerable<Type>)GetValue(ItemTypeFilterProperty); }
            set { SetValue(ItemTypeFilterProperty, value); }
        }

        /// <summary>
        /// ContainerStorage property
        /// </summary>
        public IContainerStorage ContainerStorage
        {
            get { return (IContainerStorage)GetValue(ContainerStorageProperty); }
            set { SetValue(ContainerStorageProperty, value); }
        }

        /// <summary>
        /// LibraryController
        /// </summary>
        public ILibraryController LibraryController
        {
            get { return (ILibraryController)GetValue(LibraryControllerProperty); }
            set { SetValue(LibraryControllerProperty, value); }
        }

        /// <summary>
        /// Actually handeled item
        /// </summary>
        public string PropertyPath
        {
            get { return (string)GetValue(PropertyPathProperty); }
            set { SetValue(PropertyPathProperty, value); }
        }

        /// <summary>
        /// Name of a property which represent text of the model item in the combo box
        /// </summary>
        public string DisplayPropertyPath
        {
            get { return (string)GetValue(DisplayPropertyPathProperty); }
            set { SetValue(DisplayPropertyPathProperty, value); }
        }

        /// <summary>
        /// Combo box minimum width
        /// </summary>
        public double ComboMinWidth
        {
            get => (double)GetValue(ComboMinWidthProperty);
            set => SetValue(ComboMinWidthProperty, value);
        }

        /// <summary>
        /// Read only mode on/off
        /// </summary>
        public bool ReadOnlyMode
        {
            get { return (bool)GetValue(ReadOnlyModeProperty); }
            set { SetValue(ReadOnlyModeProperty, value); }
        }


        /// <summary>
        /// Rebinds on any real change. When the context is removed or replaced by WPF's
        /// disconnected-item placeholder, it also clears the inner list's context and unsubscribes
        /// from the container.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LibraryComboBox libCombo = sender as LibraryComboBox;

            if (e.NewValue != e.OldValue)
            {
                libCombo.SetItemsSourceFromContStorage();
            }

            // The old-value check runs first, and the event only fires on an actual change, so
            // IsItemDisconnected only sees a non-null value here. This teardown runs after the
            // rebind above, so a container subscribed during that rebind is detached again.
            if ((e.OldValue != null && e.NewValue == null) || IsItemDisconnected(e.NewValue))
            {
                libCombo.AvailableItems.DataContext = null;

                if (libCombo.container != null)
                {
                    libCombo.container.CollectionChanged -= libCombo.LibraryComboBoxCollectionChanged;
                    libCombo.container = null;
                }
            }
        }

        /// <summary>
        /// Compares the runtime type's full name with the internal type WPF uses for its
        /// disconnected-item placeholder, because that type is not public. Any other object yields
        /// false.
        /// </summary>
        private static bool IsItemDisconnected(object item)
        {
            bool isDis = false;
            if (item.GetType().FullName.Equals("MS.Internal.NamedObject"))
            {
                isDis = true;
            }

            return isDis;
        }

        /// <summary>
        /// Same rebinding as on a data context change. The reference comparison skips notifications
        /// where the value is unchanged.
        /// </summary>
        private static void OnContainerStorageChange(object sender, DependencyPropertyChangedEventArgs e)
        {
            LibraryComboBox libCombo = sender as LibraryComboBox;

            if (e.NewValue != e.OldValue)
            {
                libCombo.SetItemsSourceFromContStorage();
            }
        }

        private static void OnItemTypeChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            LibraryComboBox libCombo = sender as LibraryComboBox;

            if (e.NewValue != e.OldValue)
            {
                libCombo.SetItemsSourceFromContStorage();
            }
        }

        /// <summary>
        /// Does nothing until storage, item type and property path are all set, so whichever
        /// trigger arrives last performs the full binding. Each run replaces the earlier bindings.
        /// </summary>
        private void SetItemsSourceFromContStorage()
        {
            if (this.ContainerStorage == null || this.ItemType == null)
            {
                return;
            }
            var type = this.ItemType;

            var pathToItem = this.PropertyPath;

            if (pathToItem == null)
            {
                return;
            }

            AvailableItems.DisplayMemberPath = DisplayPropertyPath;

            // Binds the combo's selection to PropertyPath on the current DataContext and writes
            // back on every selection change. For example, with a path of Material, picking an
            // item assigns DataContext.Material at once.
            var itemBinding = new System.Windows.Data.Binding(pathToItem);
            itemBinding.Source = DataContext;
            itemBinding.Mode = BindingMode.TwoWay;
            itemBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            AvailableItems.SetBinding(ComboBox.SelectedItemProperty, itemBinding);

            // Detaches from the previous container before asking for a new one; without this, each
            // rebind would add another handler to the old collection.
            if (container != null)
            {
                container.CollectionChanged -= LibraryComboBoxCollectionChanged;
            }
            this.container = ContainerStorage.GetContainer(type);
            // When the storage has no container for the type, the selection binding stays in place
            // but the list source is left unchanged.
            if (this.container == null)
            {
                return;
            }
            container.CollectionChanged += LibraryComboBoxCollectionChanged;

            // A binding without a path makes the container object itself the ItemsSource, and
            // UpdateTarget pushes it into the combo immediately.
            var itemsSourceBinding = new System.Windows.Data.Binding();
            itemsSourceBinding.Source = container;
            AvailableItems.SetBinding(ComboBox.ItemsSourceProperty, itemsSourceBinding);
            BindingExpression expr = AvailableItems.GetBindingExpression(ComboBox.ItemsSourceProperty);

            expr.UpdateTarget();

            // The edit button's Tag follows the combo's SelectedItem, which gives the dialog and
            // the collection-change handler the current selection.
            System.Windows.Data.Binding editBinding = new System.Windows.Data.Binding("SelectedItem");
            editBinding.Source = AvailableItems;
            EditButton.SetBinding(TagProperty, editBinding);
        }

        /// <summary>
        /// On any change to the container's collection, raises a Name change on the selected item
        /// when that item supports IPropertyDataChanged, so bindings to its Name re-read it.
        /// </summary>
        private void LibraryComboBoxCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (EditButton.Tag is IPropertyDataChanged)
            {
                (EditButton.Tag as IPropertyDataChanged).NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Only the combo is disabled; the edit button stays usable, and EditButton_Click
        /// separately refuses to change the selection while read-only.
        /// </summary>
        private static void OnReadOnlyModeChange(object sender, DependencyPropertyChangedEventArgs e)
        {
            LibraryComboBox libCombo = sender as LibraryComboBox;

            if (e.NewValue != e.OldValue)
            {
                libCombo.AvailableItems.IsEnabled = !((bool)e.NewValue);
            }
        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            // Climbs the visual tree from the button to its root. The root becomes the dialog
            // owner, or null when the root is not a Window.
            DependencyObject child = sender as DependencyObject;
            DependencyObject parent = null;
            bool found = false;
            do
            {
                parent = VisualTreeHelper.GetParent(child);
                if (parent != null)
                {
                    child = parent;
                }
                else
                {
                    found = true;
                }
            }
            while (!found);

            // Passes the current selection from the Tag and the type filter to the library dialog.
            object result = LibraryController.ShowProjectLibraryDialog(this.ItemType, this.ContainerStorage, EditButton.Tag, ItemTypeFilter, child as Window);

            // A returned item replaces the selection, and UpdateSource writes it straight to the
            // bound property. A null result or read-only mode leaves both unchanged.
            if (result != null && !ReadOnlyMode)
            {
                AvailableItems.SelectedItem = result;
                BindingExpression expr = AvailableItems.GetBindingExpression(ComboBox.SelectedItemProperty);
                expr.UpdateSource();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Runs the binding again once loaded, which covers a PropertyPath set after the last
        /// triggering change, since that property has no callback.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as LibraryComboBox).SetItemsSourceFromContStorage();
        }
    }
}

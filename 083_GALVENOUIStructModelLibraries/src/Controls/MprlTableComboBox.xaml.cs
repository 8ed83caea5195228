/*
 * Shows the names of the elements in one MPRL table as a combo box and lets a button pick another
 * element through an MPRL client dialog. Changes to ElementTable or MprlManager raise
 * PropertyChanged for the computed ElementList. The combo's ItemsSource binding, created on
 * Loaded, then re-reads that list, and the combo's selection is bound two-way to ElementName.
 * After a dialog pick, both the table id and the name are taken from the chosen element.
 */
using GALVENO.UI.StructModel.Libraries.Filters;
using SyneLin.MprlModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using SyneLin.MPRL;
using SyneLin.MprlModel.Custom;
using SyneLin.MprlClient;
using SyneLin.OrderModel;

namespace GALVENO.UI.StructModel.Libraries.Controls
{
    /// <summary>
    /// Interaction logic for MprlTableComboBox.xaml
    /// </summary>
    public partial class MprlTableComboBox : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Created lazily from the manager's storage type the first time it is read while a manager
        /// is set, then reused even if MprlManager changes later.
        /// </summary>
        private IMprlClient mprlClient = null;
        private IMprlClient MprlClient
        {
            get
            {
                if (this.mprlClient is null && this.MprlManager is not null)
                {
                    this.mprlClient = new MprlClient(this.MprlManager.TypeOfMprlStorage);
                }
                return this.mprlClient;
            }
        }

        public static readonly DependencyProperty ElementNameProperty;
        public static readonly DependencyProperty ElementTableProperty;
        public static readonly DependencyProperty TableFilterProperty;
        public static readonly DependencyProperty MprlManagerProperty;

        static MprlTableComboBox()
        {
            ElementNameProperty = DependencyProperty.Register("ElementName", typeof(string),
                typeof(MprlTableComboBox));

            ElementTableProperty = DependencyProperty.Register("ElementTable", typeof(Guid),
                typeof(MprlTableComboBox), new FrameworkPropertyMetadata(Guid.Empty,
                FrameworkPropertyMetadataOptions.AffectsRender,
                new PropertyChangedCallback(OnTablePropertyChanged)));

            TableFilterProperty = DependencyProperty.Register("TableFilter", typeof(IMprlFilter),
                typeof(MprlTableComboBox));

            MprlManagerProperty = DependencyProperty.Register("MprlManager", typeof(IMprlManager),
                typeof(MprlTableComboBox), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.AffectsRender,
                new PropertyChangedCallback(OnTablePropertyChanged)));
        }

        /// <summary>
        /// Shared by ElementTable and MprlManager, so any change to either one tells listeners to
        /// re-read ElementList. This includes changes from XAML bindings that skip the CLR setters.
        /// </summary>
        private static void OnTablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as MprlTableComboBox).OnPropertyChanged("ElementList");
        }
        public MprlTableComboBox()
        {
            InitializeComponent();
            this.Loaded += MprlTableComboBox_Loaded;
        }

        /// <summary>
        /// Both bindings use the control itself as source, so a pick in the combo flows back into
        /// ElementName.
        /// </summary>
        private void MprlTableComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            Binding nameBinding = new System.Windows.Data.Binding("ElementList");
            nameBinding.Source = this;

            Binding nameBinding2 = new System.Windows.Data.Binding("ElementName");
            nameBinding2.Source = this;
            nameBinding2.Mode = BindingMode.TwoWay;

            combo.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, nameBinding2);
            combo.SetBinding(System.Windows.Controls.ItemsControl.ItemsSourceProperty, nameBinding);
        }

        public string ElementName
        {
            get => (string)GetValue(ElementNameProperty);
            // ElementName has no change callback, so only this setter raises its notification; a
            // value arriving through a binding raises none.
            set { SetValue(ElementNameProperty, value); OnPropertyChanged("ElementName"); }
        }

        public Guid ElementTable
        {
            get => (Guid)GetValue(ElementTableProperty);
            set { SetValue(ElementTableProperty, value); OnPropertyChanged("ElementList"); }
        }

        public IMprlManager MprlManager
        {
            get => (IMprlManager)GetValue(MprlManagerProperty);
            set => SetValue(MprlManagerProperty, value);
        }

        public IMprlFilter TableFilter
        {
            get => (IMprlFilter)GetValue(TableFilterProperty);
            set { SetValue(TableFilterProperty, value); }
        }

        /// <summary>
        /// Builds a new list on each read. It is empty without a table id or manager, and otherwise
        /// holds the names of the table's element headers. An empty table falls back to the current
        /// name alone: no headers and ElementName "X" gives ["X"], so the selection still has a
        /// matching item.
        /// </summary>
        public List<string> ElementList
        {
            get
            {
                List<string> actualList = new();

                if (ElementTable == Guid.Empty || MprlManager == null)
                    return actualList;

                IList<IMprlElementHeader> elemHeader = MprlManager.GetMprlElementsFromTable(ElementTable);
                if (elemHeader != null && elemHeader.Count > 0)
                {
                    IEnumerable<string> names = elemHeader.Select(element => element.Name);
                    actualList.AddRange(names);
                }
                else if (ElementName != null)
                {
                    actualList.Add(ElementName);
                }

                return actualList;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree to its root to use as the dialog owner, or null when the
            // root is not a Window.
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

            // Looks up the header of the current selection and passes it to the dialog as the
            // starting item.
            var oldHeader = MprlManager.GetMprlElementHeader(ElementName, ElementTable, TableFilter);

            System.Windows.Window wnd = child as System.Windows.Window;
            MprlClient.ShowMprl(TableFilter, oldHeader, false, wnd);

            // The client's SelectedItem is read after ShowMprl returns and is resolved to a full
            // element. When no element comes back, table and name stay as they were.
            IMprlElementHeader newSelHeader = MprlClient.SelectedItem;
            IMprlElement mprlElement = MprlManager.GetMprlElement(newSelHeader);

            if (mprlElement != null)
            {
                var md = mprlElement.DatabaseTableUniqueId;
                var str = mprlElement.Name;
                this.ElementTable = md;
                this.ElementName = str;
                // The setters already raise these; the repeated notifications make the combo
                // re-read both the list for the new table and the name.
                OnPropertyChanged("ElementList");
                OnPropertyChanged("ElementName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}

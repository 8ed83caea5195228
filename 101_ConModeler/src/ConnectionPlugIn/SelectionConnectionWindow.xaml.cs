using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for SelectionConnectionWindow.xaml
    /// </summary>
    public partial class SelectionConnectionWindow : ModalDialogBase
    {
        SelectionConnectionVM dataVM;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionConnectionWindow"/> class.
        /// </summary>
        public SelectionConnectionWindow(SelectionConnectionVM dataVM)
        {
            // Kept in a field and also set as DataContext after InitializeComponent, so the XAML
            // bindings resolve against it.
            this.dataVM = dataVM;
            InitializeComponent();
            this.DataContext = dataVM;
        }

        private void ConnectionListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// SelectedConnection is bound two-way, so the caller reads it after a true DialogResult.
        /// It is null if nothing was picked.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }

    /// <summary>
    /// Item of the connection selection list
    /// </summary>
    public class ConnDataSelectionVM
    {
        public ConnDataSelectionVM() { }

        public string Name { get; set; }

        /// <summary>
        /// Returns the name
        /// </summary>
        public override string ToString()
        {
            // The ListBox has no template or DisplayMemberPath, so this string is what it
            // displays.
            return Name;
        }

        public System.Guid Id { get; set; }
    }

    public class SelectionConnectionVM
    {
        /// <summary>
        /// Lists every connection in the project except the one whose key equals ignoreConnection,
        /// so the dialog never offers it. Order follows dictionary enumeration.
        /// </summary>
        public SelectionConnectionVM(Dictionary<System.Guid, string> ConnectionsInProject, System.Guid ignoreConnection)
        {
            DataSource = new List<ConnDataSelectionVM>(); 
            foreach (var d in ConnectionsInProject)
            {
                ConnDataSelectionVM _dataSelection = new ConnDataSelectionVM() { Name = d.Value, Id = d.Key }; 
                if (!ignoreConnection.Equals(d.Key))
                    DataSource.Add(_dataSelection);
            }

            Initialize();
        }

        void Action(object parameter)
        {
            if (parameter.ToString() == "OK")
            {
            }
        }

        /// <summary>
        /// Intializes the ViewModel
        /// </summary>
        private void Initialize()
        {

        }

        /// <summary>
        /// Gets or sets the selected connection.
        /// </summary>
        /// <value>
        /// The selected connection.
        /// </value>
        public ConnDataSelectionVM SelectedConnection { get; set; }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>
        /// The data source.
        /// </value>
        public System.Collections.Generic.IList<ConnDataSelectionVM> DataSource { get; set; }
    }



}

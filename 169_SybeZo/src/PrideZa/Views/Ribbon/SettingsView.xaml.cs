using System.Windows;
using System.Windows.Controls;

namespace PrideZa.Views.Ribbon
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the SettingsView class.
        /// </summary>
        public SettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hidden unless set. This plain property raises no change notification, so set it before
        /// bindings read it.
        /// </summary>
        public Visibility ProjectsPathVisibility { get; set; } = Visibility.Collapsed;
    }
}

using System.Windows;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// An empty window used as a hidden host for dispatcher threads and as a main window.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }
    }
}

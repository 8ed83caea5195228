/*
 * Main window whose AppName comes from string-table entry 416; everything else comes from
 * WsMainWindow and the XAML.
 */
using Holders;
using SyneLin.WsBase;

namespace SlabModelerApp
{
    public partial class MainWindow : WsMainWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        protected override string AppName
        {
            get
            {
                return StringTable.GetString(416);
            }
        }
    }
}

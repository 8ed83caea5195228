/*
 * Window that hosts an AboutView, with itself as DataContext. It forwards AppName and CloseButton
 * to the view and takes its owner and icon from the main window.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            this.DataContext = this;
            // Skipped when About is itself the main window, so the window never becomes its own
            // owner.
            if (!(Application.Current.MainWindow is About))
            {
                this.Owner = Application.Current.MainWindow;
                aboutView.Icon = this.Owner.Icon;
            }
        }

		public string AppName 
		{ 
			set
			{
				aboutView.AppName = value;
			}
		}

        public bool CloseButton
        {
            set
            {
                aboutView.CloseButton = value;
            }
        }
    }
}

using SyneLin.WsBase;
using System;
using System.Windows.Media.Imaging;

namespace FrameModeler
{
    /// <summary>
    /// The main (and only) window of the WPF executable project to host the contents of the modeling module library project.
    /// </summary>  
    public partial class MainWindow : WsMainWindow
    {
        private string appName = null;
        public MainWindow()
        {
            InitializeComponent();

            Initialize();
        }

        protected override string AppName
        {
            get
            {
                // Null until SetAppName is called.
                return appName;
            }
        }

        /// <summary>
        /// Sets the icon that is displayed in the upper left corner of the window and in the task bar.
        /// </summary>
        /// <param name="iconName">The name of the *.ico resource to be displayed.</param>
        public void SetIcon(string iconName)
        {
            Uri uri = new Uri(string.Format("pack://application:,,,/{0}", iconName), UriKind.RelativeOrAbsolute);
            Icon = BitmapFrame.Create(uri);
        }

        /// <summary>
        /// Only stores the name; AppName returns it from then on.
        /// </summary>
        public void SetAppName(string appName)
        {
            this.appName = appName;
        }
    }
}

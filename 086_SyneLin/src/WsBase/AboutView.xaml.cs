using CI.Common;
using PrideZa.Diagnostics;
using PrideZa.Translation;
using Prism.Commands;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();
            HyperLinkCommand = new DelegateCommand<object>(HyperLink);
            this.DataContext = this;
            // Update is public, so callers can refresh Version again after construction.
            Update();
        }

        #region logger

        private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("aboutdialog");

        #endregion logger

        public DelegateCommand<object> HyperLinkCommand { get; private set; }

        public void Update()
        {
            // GetExecutingAssembly is the assembly containing this code, so the version shown is
            // this library's rather than necessarily the host executable's.
            Version = TextTools.FormatData(Assembly.GetExecutingAssembly().GetName().Version);
        }

        void HyperLink(object url)
        {
            try 
            {
                ideaLogger.LogEventInformation(new NavigationLinkClickEvent(url.ToString()));
                Uri uri = new Uri("http://" + url);
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri));
            }
            catch(Exception ex) 
            {
                // A null url, a malformed address or a failed process start all end here. The
                // error is logged and the user sees a localized message instead of an unhandled
                // exception.
                ideaLogger.LogError($"Failed to open url \"{url}\" in about dialog: ", ex);
                MessageBox.Show(PrideZa.Translation.Resources.OpenHyperLinkError, PrideZa.Translation.Resources.CommonDictionary_Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        public string AppName
        {
            get { return (string)GetValue(AppNameProperty); }
            set { SetValue(AppNameProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string, so the header binding starts blank rather than null.
        /// </summary>
        public static readonly DependencyProperty AppNameProperty =
            DependencyProperty.Register("AppName", typeof(string), typeof(AboutView), new PropertyMetadata(string.Empty));

        public bool CloseButton
        {
            get => (bool)GetValue(CloseButtonProperty);
            set => SetValue(CloseButtonProperty, value);
        }

        public static readonly DependencyProperty CloseButtonProperty =
            DependencyProperty.Register("CloseButton", typeof(bool), typeof(AboutView), new PropertyMetadata(false));

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>
        /// No default metadata is given, so Icon stays null until About copies the owner window's
        /// icon.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(AboutView));

        public string Text1
        {
            get { return (string)GetValue(Text1Property); }
            set { SetValue(Text1Property, value); }
        }

        // Using a DependencyProperty as the backing store for Text1.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty Text1Property =
            DependencyProperty.Register("Text1", typeof(string), typeof(About), new FrameworkPropertyMetadata(String.Empty));


        public string Text2
        {
            get { return (string)GetValue(Text2Property); }
            set { SetValue(Text2Property, value); }
        }

        // Using a DependencyProperty as the backing store for Text2.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty Text2Property =
            DependencyProperty.Register("Text2", typeof(string), typeof(About), new PropertyMetadata(String.Empty));


        public string Version
        {
            get { return (string)GetValue(VersionProperty); }
            set { SetValue(VersionProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Version.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty VersionProperty =
            DependencyProperty.Register("Version", typeof(string), typeof(About), new FrameworkPropertyMetadata(String.Empty));


        private void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            SetVersionToClipboard();
        }

        private void SetVersionToClipboard()
        {
            // The lines are joined with CRLF: a fixed prefix plus the header text, then the
            // version label with Version, then Text1.
            Clipboard.SetText("PrideZa " + myAppHeader.Text + "\r\n" + versionText.Text + " " + Version + "\r\n" + Text1, TextDataFormat.UnicodeText);
        }
    }
}

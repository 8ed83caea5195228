/*
 * Shows an About dialog whose bindings read from the window itself. The constructor builds the
 * commands, hooks Escape to close, fills Version from the executing assembly, and then makes the
 * window the data context of RootGrid. Version is filled again whenever Window_Activated runs. The
 * hyperlink command copies the window's texts to the clipboard when its parameter equals
 * Constants.ActivationClick. Any other parameter is started as a process, and failures are
 * swallowed.
 */
namespace GALVENO.StartupApp
{
    using System;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Input;

    using Prism.Commands;

    /// <summary>
    /// Window that displays About content
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// This command opens browser together with specified web page
        /// </summary>
        public DelegateCommand<object> HyperLinkCommand { get; private set; }

        /// <summary>
        /// Closes the window, which is the same result as pressing Escape.
        /// </summary>
        public DelegateCommand CloseCommand { get; private set; }

        /// <summary>
        /// Identifies <see cref="Text1"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty Text1Property =
            DependencyProperty.Register(
                "Text1",
                typeof(string),
                typeof(AboutWindow),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies <see cref="Version"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VersionProperty =
            DependencyProperty.Register(
                "Version",
                typeof(string),
                typeof(AboutWindow),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to Collapsed, so anything bound to it stays hidden until a caller sets another
        /// Visibility.
        /// </summary>
        public static readonly DependencyProperty ActivationButtonVisibilityProperty =
            DependencyProperty.Register(
                "ActivationButtonVisibility",
                typeof(Visibility),
                typeof(AboutWindow),
                new PropertyMetadata(Visibility.Collapsed));

        public AboutWindow()
        {
            // Must run first so that RootGrid and the text blocks exist before the commands and
            // the data context use them.
            this.InitializeComponent();

            this.HyperLinkCommand = new DelegateCommand<object>(this.OnHyperlinkClick);
            this.CloseCommand = new DelegateCommand(this.OnCloseClick);
            this.PreviewKeyDown += this.OnPreviewKeyDown;

            this.SetAppVersions();

            // Set last, so bindings inside the grid resolve against this window's own properties,
            // such as Version and Text1.
            this.RootGrid.DataContext = this;
        }

        public string Text1
        {
            get { return (string)this.GetValue(Text1Property); }
            set { this.SetValue(Text1Property, value); }
        }

        public Visibility ActivationButtonVisibility
        {
            get { return (Visibility)this.GetValue(ActivationButtonVisibilityProperty); }
            set { this.SetValue(ActivationButtonVisibilityProperty, value); }
        }

        public string Version
        {
            get { return (string)this.GetValue(VersionProperty); }
            set { this.SetValue(VersionProperty, value); }
        }

        private void SetAppVersions()
        {
            this.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            this.SetAppVersions();
        }

        private void OnHyperlinkClick(object url)
        {
            // Convert.ToString on a null object gives an empty string, so a missing parameter does
            // not throw here.
            if (Convert.ToString(url) == Constants.ActivationClick)
            {
                this.CopyTexts();
                return;
            }

            try
            {
                // Any exception, from a bad path to no handler for the scheme, is swallowed, so
                // the window stays open.
                System.Diagnostics.Process.Start(Convert.ToString(url));
            }
            catch
            {
                // ignore - need not be valid browser started and there can be another reason of failed Start
            }
        }

        /// <summary>
        /// Invokes copy of all texts in window
        /// </summary>
        private void CopyTexts()
        {
            Clipboard.SetText(
                this.InfoTextBlock.Text + Environment.NewLine +
                this.CopyrightTextBlock.Text + Environment.NewLine +
                this.Version + Environment.NewLine +
                this.Text1,
                TextDataFormat.UnicodeText);
        }

        private void OnCloseClick()
        {
            this.Close();
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown tunnels from the window down, so Escape closes it even when a child
            // control has focus.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}

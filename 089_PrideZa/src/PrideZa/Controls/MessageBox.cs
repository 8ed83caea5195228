/*
 * Shows a modal, styled replacement for the system message box and returns which button closed it.
 * Each static Show overload builds a new window through the private constructor, sets button
 * captions and results, an optional icon and the text, assigns the owner and blocks in ShowDialog.
 * Overloads without an owner use the application's main window. The OK and Cancel click handlers
 * copy the result chosen by SetButtons into result and close the window, and Show returns that
 * field once ShowDialog comes back. Closing any other way leaves result at MessageBoxResult.None.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ImageSourceConverter = System.Windows.Media.ImageSourceConverter;

namespace PrideZa.Controls
{
    /// <summary>
    /// Interaction logic for MessageBox.xaml
    /// </summary>
    public partial class MessageBox : Window
    {
        public string ImageSource { get; set; }
        /// <summary>
        /// Filled by SetButtons and copied into result by the matching click handler; it stays None
        /// when SetButtons leaves it unset.
        /// </summary>
        private MessageBoxResult okButtonResult;
        private MessageBoxResult cancelButtonResult;
        /// <summary>
        /// Returned by Show after the dialog closes; it keeps its default, None, unless
        /// OkButton_Click or CancelButton_Click ran.
        /// </summary>
        private MessageBoxResult result;

        #region Constructors

        /// <summary>
        /// Private so that instances come only from Show, which sets buttons and content before the
        /// window is shown.
        /// </summary>
        private MessageBox()
        {
            InitializeComponent();
        }

        #endregion

        #region Show

        /// <summary>
        /// Overloads without an owner pass Application.Current.MainWindow, so the dialog is owned
        /// by the main window.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(Application.Current.MainWindow, messageBoxText);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            MessageBox messageBox = new MessageBox();
            messageBox.SetButtons(MessageBoxButton.OK);
            messageBox.SetContent(messageBoxText);
            messageBox.Owner = owner;
            // ShowDialog blocks until the window closes, so result is read only after a button
            // handler has had its chance to set it.
            messageBox.ShowDialog();
            return messageBox.result;
        }

        public static MessageBoxResult Show(string messageBoxText, MessageBoxButton button)
        {
            return Show(Application.Current.MainWindow, messageBoxText, button);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton buttons)
        {
            MessageBox messageBox = new MessageBox();
            messageBox.SetButtons(buttons);
            messageBox.SetContent(messageBoxText);
            messageBox.Owner = owner;
            messageBox.ShowDialog();
            return messageBox.result;
        }

        public static MessageBoxResult Show(string messageBoxText, MessageBoxButton buttons, MessageBoxImage icon)
        {
            return Show(Application.Current.MainWindow, messageBoxText, buttons, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxButton buttons, MessageBoxImage icon)
        {
            MessageBox messageBox = new MessageBox();
            messageBox.SetButtons(buttons);
            messageBox.SetIcons(icon);
            messageBox.SetContent(messageBoxText);
            messageBox.Owner = owner;
            messageBox.ShowDialog();
            return messageBox.result;
        }

        #endregion

        #region Events

        public override void OnApplyTemplate()
        {
            // The template part named OK only closes the window without touching result, so Show
            // returns None when that part is used.
            Button button = (Button)Template.FindName("OK", this);
            if (button != null)
            {
                button.Click += delegate (object sender, RoutedEventArgs e) { Close(); };
                if (!button.IsEnabled)
                {
                    button.IsEnabled = false;
                }
            }

            FrameworkElement element = (FrameworkElement)Template.FindName("PART_TitleBar", this);
            if (element != null)
            {
                // Pressing the left button on the title bar part starts DragMove, which lets the
                // user move the window by that part.
                element.MouseLeftButtonDown += delegate (object sender, System.Windows.Input.MouseButtonEventArgs e) { DragMove(); };
            }

            Title = "DefaultMessageBoxHeight";
            base.OnApplyTemplate();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            result = cancelButtonResult;
            Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            result = okButtonResult;
            Close();
        }

        #endregion

        #region Private methods

        private void SetButtons(MessageBoxButton button)
        {
            // OK hides Cancel and leaves its result None. OKCancel and YesNo take captions from
            // LibResources and map the first button to OK or Yes and the second to Cancel or No.
            // Any other value, such as YesNoCancel, changes neither captions nor results.
            switch (button)
            {
                case MessageBoxButton.OK:
                    okButton.Content = LibResources.ELB_txtOk;
                    okButtonResult = MessageBoxResult.OK;
                    cancelButton.Visibility = Visibility.Collapsed;
                    break;
                case MessageBoxButton.OKCancel:
                    okButton.Content = LibResources.ELB_txtOk;
                    okButtonResult = MessageBoxResult.OK;
                    cancelButton.Content = LibResources.ELM_txtCancel;
                    cancelButtonResult = MessageBoxResult.Cancel;
                    break;
                case MessageBoxButton.YesNo:
                    okButton.Content = LibResources.YesButtonTitle;
                    okButtonResult = MessageBoxResult.Yes;
                    cancelButton.Content = LibResources.NoButtonTitle;
                    cancelButtonResult = MessageBoxResult.No;
                    break;
            }
        }

        private void SetContent(string messageBoxText)
        {
            // The text goes into a TextBlock with wrapping on, so long messages break across lines
            // instead of running past the available width.
            var text = new TextBlock();
            text.Text = messageBoxText;
            text.TextWrapping = System.Windows.TextWrapping.Wrap;

            SetContent(text);
        }

        private void SetContent(UIElement content)
        {
            // content is the element named in markup that hosts the message.
            this.content.Content = content;
        }

        private void SetIcons(MessageBoxImage icon)
        {
            string imageUri;
            // Error and Stop share Hand's value, Warning shares Exclamation's and Information
            // shares Asterisk's, so those aliases pick the same files. None and any other value
            // leave imageUri null.
            switch (icon)
            {
                case MessageBoxImage.Hand:
                    imageUri = "Icons/MessageBox/fail.png";
                    break;
                case MessageBoxImage.Exclamation:
                    imageUri = "Icons/MessageBox/warning.png";
                    break;
                case MessageBoxImage.Question:
                    imageUri = "Icons/MessageBox/question.png";
                    break;
                case MessageBoxImage.Asterisk:
                    imageUri = "Icons/MessageBox/info.png";
                    break;
                default:
                    imageUri = null;
                    break;
            }

            try
            {
                string source = "pack://application:,,,/CI.MainAppResources;component/";
                // A null imageUri adds nothing to the interpolated string, so the source is then
                // the component root alone.
                string imageSource = $"{source}{imageUri}";
                ImageSource = imageSource;

                Image image = new Image
                {
                    Height = 25,
                    VerticalAlignment = System.Windows.VerticalAlignment.Top,
                    Margin = new Thickness(0, 0, 10, 0)
                };
                // ImageSource is a plain property without change notification, so the binding
                // reads the value assigned just above, and later assignments do not reach the
                // image.
                Binding binding = new Binding();
                binding.Source = this;
                binding.Mode = BindingMode.OneWay;
                // The path resolves against this window, so it reads the ImageSource string.
                binding.Path = new System.Windows.PropertyPath(nameof(ImageSource));
                // The bound string is turned into an image source by the type conversion WPF
                // applies for Image.Source.
                image.SetBinding(Image.SourceProperty, binding);

                // The image is added to the named grid; if any step above throws, the catch leaves
                // the dialog without an icon.
                grid.Children.Add(image);
            }
            catch
            {
            }
        }

        #endregion
    }
}

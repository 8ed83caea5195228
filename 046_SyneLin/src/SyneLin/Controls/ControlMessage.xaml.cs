/*
 * Message box window built on RadWindow. It shows a text, an icon and a coloured border chosen by
 * Design, a set of buttons chosen by Buttons, and optionally a text box or combo box for input.
 * Callers set the properties before the window loads, and the Loaded handler then applies design,
 * buttons and input type in that order. OK, No and Cancel store true, false or null in Result; OK
 * also copies the input into InputText and ComboSelectedItem. Every way of closing passes through
 * GoOnResult, which raises OnResult once and then closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace SyneLin.Controls
{
    /// <summary>
    /// Interaction logic for ControlMessage.xaml
    /// </summary>
    public partial class ControlMessage : RadWindow
    {
        private string myInputText;
        private IEnumerable<object> myComboItemsSource;

        public MessageInputType InputType { get; set; }

        public MessageDesign Design { get; set; }

        public MessageButtons Buttons { get; set; }

        public string Message
        {
            get { return this.TextBlock.Text; }
            set { this.TextBlock.Text = value; }
        }

        /// <summary>
        /// Setting a non-null value shows the text box, but setting null never hides it again; only
        /// InitializeInputType collapses it.
        /// </summary>
        public string InputText
        {
            get { return this.myInputText; }
            set
            {
                this.myInputText = value;
                if (value != null)
                {
                    this.InputTextBox.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// True for OK or Yes, false for No, and null for Cancel or for closing the window any
        /// other way.
        /// </summary>
        public Nullable<bool> Result { get; set; }

        public object ComboSelectedItem { get; set; }

        /// <summary>
        /// Like InputText, a non-null value shows the combo box, and null leaves its visibility
        /// unchanged.
        /// </summary>
        public IEnumerable<Object> ComboItemsSource
        {
            get { return this.myComboItemsSource; }
            set
            {
                this.myComboItemsSource = value;
                if (value != null)
                {
                    this.InputComboBox.Visibility = Visibility.Visible;
                }
            }
        }

        public event EventHandler OnResult;

        /// <summary>
        /// Icon file names are appended to this pack path, so "info.png" becomes
        /// "/SyneLin.Controls;component/Message/Icon/info.png".
        /// </summary>
        const string ICONS_PATH = @"/SyneLin.Controls;component/Message/Icon/";

        /// <summary>
        /// When true, initial focus goes to Cancel or No instead of OK for the button sets that
        /// have them.
        /// </summary>
        public bool CancelFocus { get; set; }

        public ControlMessage()
        {
            this.InputType = MessageInputType.TextBlock;
            this.ComboSelectedItem = null;
            // The value is null, so the setter does not touch InputComboBox, which does not exist
            // until InitializeComponent runs below.
            this.ComboItemsSource = null;
            this.Design = MessageDesign.Info;
            this.Buttons = MessageButtons.OK;

            InitializeComponent();

            // The border is removed unless no theme is set or the theme's type is named
            // Office2016Theme.
            if (StyleManager.ApplicationTheme != null && StyleManager.ApplicationTheme.GetType().Name != "Office2016Theme")
            {
                this.MessageBorder.BorderThickness = new Thickness(0);
            }
        }

        public ControlMessage(string message, MessageDesign design = MessageDesign.Info, MessageButtons buttons = MessageButtons.OK) : this()
        {
            this.Message = message;
            this.Design = design;
            this.Buttons = buttons;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // InitializeInputType runs after InitializeButtons, so its focus call on the text box
            // or combo box replaces the button focus set just before.
            this.InitializeDesign();
            this.InitializeButtons();
            this.InitializeInputType();

            // Focus owner window

            if (base.Owner != null)
            {
                // A plain Window owner is focused and activated, while a RadWindow owner is only
                // focused; this window then takes focus itself.
                if (base.Owner is Window windowOwner)
                {
                    windowOwner.Focus();
                    windowOwner.Activate();
                }
                else if (base.Owner is RadWindow radWindowOwner)
                {
                    radWindowOwner.Focus();
                }
            }
            this.Focus();
        }

        private void InitializeButtons()
        {
            this.OKButton.Content = SyneLin.Controls.Properties.Resources.OK;
            this.CancelButton.Content = SyneLin.Controls.Properties.Resources.Cancel;
            this.NoButton.Content = SyneLin.Controls.Properties.Resources.No;

            // OKButton doubles as Yes and NoButton is No. For example, Yes_No shows OK relabelled
            // Yes plus No, and hides Cancel. With Nothing, every button is hidden, so Enter does
            // nothing.
            switch (this.Buttons)
            {
                case MessageButtons.OK:
                    OKButton.Focus();
                    NoButton.Visibility = Visibility.Collapsed;
                    CancelButton.Visibility = Visibility.Collapsed;
                    break;
                case MessageButtons.Cancel:
                    CancelButton.Focus();
                    NoButton.Visibility = Visibility.Collapsed;
                    OKButton.Visibility = Visibility.Collapsed;
                    break;
                case MessageButtons.OK_Cancel:
                    if (this.CancelFocus) CancelButton.Focus(); else OKButton.Focus();
                    NoButton.Visibility = Visibility.Collapsed;
                    break;
                case MessageButtons.Yes_No:
                    if (this.CancelFocus) NoButton.Focus(); else OKButton.Focus();
                    this.OKButton.Content = SyneLin.Controls.Properties.Resources.Yes;
                    CancelButton.Visibility = Visibility.Collapsed;
                    break;
                case MessageButtons.Yes_No_Cancel:
                    if (this.CancelFocus) CancelButton.Focus(); else OKButton.Focus();
                    this.OKButton.Content = SyneLin.Controls.Properties.Resources.Yes;
                    break;
                case MessageButtons.Nothing:
                    OKButton.Visibility = Visibility.Collapsed;
                    NoButton.Visibility = Visibility.Collapsed;
                    CancelButton.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        private void InitializeDesign()
        {
            // Each design pairs an icon file with a border colour. A Design value not listed here
            // leaves both unchanged.
            switch (this.Design)
            {
                case MessageDesign.Info: setMessageIcon("info.png"); this.MessageBorder.BorderBrush = new SolidColorBrush(Colors.Blue); break;
                case MessageDesign.Error: setMessageIcon("error.png"); this.MessageBorder.BorderBrush = new SolidColorBrush(Colors.Red); break;
                case MessageDesign.Warning: setMessageIcon("warning.png"); this.MessageBorder.BorderBrush = new SolidColorBrush(Colors.Orange); break;
                case MessageDesign.Recycle: setMessageIcon("recycle.png"); this.MessageBorder.BorderBrush = new SolidColorBrush(Colors.Green); break;
                case MessageDesign.Help: setMessageIcon("Help.png"); this.MessageBorder.BorderBrush = new SolidColorBrush(Colors.Purple); break;
                case MessageDesign.Confirm: setMessageIcon("Confirm.png"); this.MessageBorder.BorderBrush = new SolidColorBrush(Colors.Green); break;
                case MessageDesign.Wait: setMessageIcon("Wait.png"); this.MessageBorder.BorderBrush = new SolidColorBrush(Colors.Brown); break;
            }
        }

        private void InitializeInputType()
        {
            // The text is copied before the switch. Any other InputType, including the default
            // TextBlock, leaves both inputs as the InputText and ComboItemsSource setters left
            // them.
            this.InputTextBox.Text = this.InputText;
            switch (this.InputType)
            {
                case MessageInputType.None:
                    this.InputComboBox.Visibility = Visibility.Collapsed;
                    this.InputTextBox.Visibility = Visibility.Collapsed;
                    break;

                case MessageInputType.TextBox:
                case MessageInputType.ComboBox:
                    if (this.InputType == MessageInputType.ComboBox)
                    {
                        this.InputComboBox.ItemsSource = this.ComboItemsSource;
                        this.InputComboBox.SelectedItem = this.ComboSelectedItem;

                        this.InputTextBox.Visibility = Visibility.Collapsed;
                        this.InputComboBox.Visibility = Visibility.Visible;
                        this.InputComboBox.Focus();
                    }
                    else
                    {
                        this.InputTextBox.Text = this.InputText;
                        this.InputTextBox.Visibility = Visibility.Visible;
                        this.InputComboBox.Visibility = Visibility.Collapsed;
                        this.InputTextBox.Focus();
                    }
                    break;
            }
        }

        private void setMessageIcon(string imagePath)
        {
            this.MessageIcon.Source = new BitmapImage(new Uri(ICONS_PATH + imagePath, UriKind.RelativeOrAbsolute));
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The text box wins when it is visible and not empty. Otherwise a visible combo box
            // with a selection supplies InputText as the item's ToString. For example, a visible
            // but empty text box with a hidden combo box ends with InputText and ComboSelectedItem
            // both null.
            if (this.InputTextBox.Visibility == Visibility.Visible && this.InputTextBox.Text.Length > 0)
            {
                this.InputText = this.InputTextBox.Text;
            }
            else if (this.InputComboBox.Visibility == Visibility.Visible && this.InputComboBox.SelectedItem != null)
            {
                this.InputText = this.InputComboBox.SelectedItem.ToString();
                this.ComboSelectedItem = this.InputComboBox.SelectedItem;
            }
            else
            {
                this.InputText = null;
                this.ComboSelectedItem = null;
            }

            this.Result = true;
            this.GoOnResult();
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = false;
            this.GoOnResult();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = null;
            this.GoOnResult();
        }

        /// <summary>
        /// Send press 'Enter' to OKButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void keyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && this.OKButton.Visibility == Visibility.Visible)
            {
                (new ButtonAutomationPeer(OKButton).GetPattern(PatternInterface.Invoke) as IInvokeProvider).Invoke();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Raises the result without changing Result, so subscribers see whatever value it already
        /// holds.
        /// </summary>
        internal void GoClose()
        {
            this.GoOnResult();
        }

        private void GoOnResult()
        {
            // Set before Close so RadWindow_PreviewClosed lets this close through instead of
            // cancelling it.
            this.ClosingByButtons = true;
            if (this.OnResult != null)
            {
                // The handler is detached before it is invoked, so OnResult fires at most once
                // even if closing triggers another pass. With no subscriber, the window is not
                // closed here.
                EventHandler evh = OnResult;
                OnResult = null;
                evh(this, new EventArgs());
                Close();
            }
        }

        bool ClosingByButtons { get; set; }

        private void RadWindow_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            if (this.ClosingByButtons)
                return;

            // A close that did not come from GoOnResult, such as the title-bar button, is
            // cancelled here. It is then replayed through GoOnResult as a Cancel with a null
            // Result.
            e.Cancel = true;
            this.Result = null;
            this.GoOnResult();
        }
    }
}

namespace SyneLin.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Window that shows its content above a footer of result buttons (OK/Cancel by default). A button
    /// raises ResultClick with its result and closes the window.
    /// </summary>
    public class SimpleWindow : Window
    {
        private readonly StackPanel footer = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(4) };
        private MessageBoxButton buttons = MessageBoxButton.OKCancel;
        private bool isModal;

        public SimpleWindow()
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.ShowInTaskbar = false;
            this.SizeToContent = SizeToContent.Height;
        }

        /// <summary>
        /// Raised when a footer button is clicked, before the window closes.
        /// </summary>
        public event EventHandler<ResultClickEventArgs> ResultClick;

        /// <summary>
        /// Gets or sets the window's caption.
        /// </summary>
        public string Header
        {
            get => this.Title;
            set => this.Title = value;
        }

        /// <summary>
        /// Gets or sets what the window shows above its footer (its content).
        /// </summary>
        public object MyContent
        {
            get => this.Content;
            set => this.Content = value;
        }

        /// <summary>
        /// Gets or sets the view that the window shows above its footer (its content).
        /// </summary>
        public object ViewData
        {
            get => this.Content;
            set => this.Content = value;
        }

        /// <summary>
        /// Gets or sets whether the user may resize the window.
        /// </summary>
        public bool IsResizable
        {
            get => this.ResizeMode != ResizeMode.NoResize;
            set => this.ResizeMode = value ? ResizeMode.CanResize : ResizeMode.NoResize;
        }

        /// <summary>
        /// Gets or sets the visibility of the footer of result buttons.
        /// </summary>
        public Visibility FooterVisibility
        {
            get => this.footer.Visibility;
            set => this.footer.Visibility = value;
        }

        /// <summary>
        /// Shows the window modally with OK and Cancel.
        /// </summary>
        public new bool? ShowDialog()
        {
            return this.ShowDialog(MessageBoxButton.OKCancel);
        }

        /// <summary>
        /// Shows the window modally with OK and Cancel (the only set <see cref="SimpleWindowButton"/> holds).
        /// </summary>
        public bool? ShowDialog(SimpleWindowButton resultButtons)
        {
            return this.ShowDialog(MessageBoxButton.OKCancel);
        }

        /// <summary>
        /// Shows the window modally with the given result buttons.
        /// </summary>
        public bool? ShowDialog(MessageBoxButton resultButtons)
        {
            this.buttons = resultButtons;
            this.isModal = true;
            return base.ShowDialog();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var body = this.Content as UIElement;
            this.Content = null;
            var panel = new DockPanel();
            DockPanel.SetDock(this.footer, Dock.Bottom);
            panel.Children.Add(this.footer);
            if (body != null)
            {
                panel.Children.Add(body);
            }

            this.AddButtons();
            this.Content = panel;
        }

        private void AddButtons()
        {
            this.footer.Children.Clear();
            switch (this.buttons)
            {
                case MessageBoxButton.OK:
                    this.AddButton("OK", true, true, false);
                    break;
                case MessageBoxButton.OKCancel:
                    this.AddButton("OK", true, true, false);
                    this.AddButton("Cancel", false, false, true);
                    break;
                case MessageBoxButton.YesNo:
                    this.AddButton("Yes", true, true, false);
                    this.AddButton("No", false, false, true);
                    break;
                default:
                    this.AddButton("Yes", true, true, false);
                    this.AddButton("No", false, false, false);
                    this.AddButton("Cancel", null, false, true);
                    break;
            }
        }

        private void AddButton(string text, bool? result, bool isDefault, bool isCancel)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(4, 0, 0, 0), IsDefault = isDefault, IsCancel = isCancel };
            button.Click += (s, a) =>
            {
                this.ResultClick?.Invoke(this, new ResultClickEventArgs(result));
                if (this.isModal)
                {
                    this.DialogResult = result;
                }

                this.Close();
            };
            this.footer.Children.Add(button);
        }
    }
}

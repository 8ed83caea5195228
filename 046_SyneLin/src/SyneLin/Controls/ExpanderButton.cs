namespace SyneLin.Controls
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using GALVENO.UI;

    /// <summary>
    /// Tri-state button control
    /// </summary>
    [TemplateVisualState(GroupName = "CheckStates", Name = "Checked")]
    [TemplateVisualState(GroupName = "CheckStates", Name = "Unchecked")]
    public class ExpanderButton : ButtonBase, IExpanderButton
    {
        /// <summary>
        /// Identifies the IsChecked dependency property
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked", 
            typeof(bool?),
            typeof(ExpanderButton), 
            new PropertyMetadata(false, IsCheckedChangedCallback));

        /// <summary>
        /// Initializes a new instance of the ExpanderButton class.
        /// </summary>
        public ExpanderButton() : base()
        {
            // Picks up the implicit style defined for this type, which has to provide the Checked
            // and Unchecked visual states.
            this.DefaultStyleKey = typeof(ExpanderButton);
            this.IsTabStop = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is checked
        /// </summary>
        [Category("Appearance"), TypeConverter(typeof(NullableBoolConverter))]
        public bool? IsChecked
        {
            get { return (bool?)this.GetValue(IsCheckedProperty); }
            set { this.SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Occurs when the checkbox is checked
        /// </summary>
        [Category("Behavior")]
        public event RoutedEventHandler Checked;
        /// <summary>
        /// Occurs when the checkbox is unchecked
        /// </summary>
        [Category("Behavior")]
        public event RoutedEventHandler Unchecked;

        /// <summary>
        /// Updates state visual states
        /// </summary>
        public override void OnApplyTemplate()
        {
            this.UpdateStates(false);
        }

        /// <summary>
        /// Change the IsChecked to the next value
        /// </summary>
        protected override void OnClick()
        {
            //toggle the state
            this.IsChecked = !this.IsChecked ?? true;

            //notify events
            if (this.IsChecked == true)
            {
                // The Checked and Unchecked events are raised only on click. Setting IsChecked in
                // code updates the visuals but raises neither event.
                this.NotifyChecked();
            }
            else
            {
                this.NotifyUnchecked();
            }

            base.OnClick();
        }

        /// <summary>
        /// Focus event handler.  Update the control focus state
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            this.UpdateStates(true);
        }

        /// <summary>
        /// Removing focus event handler.  Update the control focus state
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            this.UpdateStates(true);
        }

        /// <summary>
        /// Checked state changed handler
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private static void IsCheckedChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as ExpanderButton).UpdateStates(true);
        }

        /// <summary>
        /// Calls the Checked event handlers 
        /// </summary>
        private void NotifyChecked()
        {
            if (this.Checked != null)
            {
                this.Checked(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Calls the Unchecked event handlers
        /// </summary>
        private void NotifyUnchecked()
        {
            if (this.Unchecked != null)
            {
                this.Unchecked(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Update the toggle states
        /// </summary>
        /// <param name="useTransitions">Use state transitions</param>
        private void UpdateStates(bool useTransitions)
        {
            // Null is shown with the Unchecked visual state, because the template has no state for
            // it.
            if ((this.IsChecked != null) && this.IsChecked.Value)
            {
                VisualStateManager.GoToState(this, "Checked", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Unchecked", useTransitions);
            }

            if (this.IsFocused)
            {
                VisualStateManager.GoToState(this, "Focused", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Unfocused", useTransitions);
            }
        }
    }
}

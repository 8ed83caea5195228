/*
 * A user control that pairs a text box with a button. Its Text and ButtonDataContext properties
 * are bound into the inner controls each time the DataContext changes. A button click runs Command
 * with CommandParameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TextBoxButton : UserControl
    {
        /// <summary>
        /// Registered without metadata, so these four properties default to null and have no change
        /// callbacks. The inner controls see new values only through the bindings made in
        /// SetItemsSource.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBoxButton));
        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty ButtonDataContextProperty = DependencyProperty.Register("ButtonDataContext", typeof(object), typeof(TextBoxButton));
        public object ButtonDataContext
        {
            get { return this.GetValue(ButtonDataContextProperty); }
            set { this.SetValue(ButtonDataContextProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(TextBoxButton));
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(TextBoxButton));
        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }

        public TextBoxButton()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        static private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var instance = sender as TextBoxButton;
            // Until the first DataContext change, the inner text box and button carry no bindings
            // to these properties.
            if (e.NewValue != e.OldValue)
                instance.SetItemsSource();
        }

        private void SetItemsSource()
        {
            // Source = this ties the binding to this control rather than to the inherited
            // DataContext. TextBox.Text binds two-way by default, so typing in the box writes back
            // to Text.
            var editBinding = new System.Windows.Data.Binding("Text") { Source = this };
            this.EditTextBox.SetBinding(TextBox.TextProperty, editBinding);

            var buttonBinding = new System.Windows.Data.Binding("ButtonDataContext") { Source = this };
            // The button takes ButtonDataContext as its own DataContext, so its bindings resolve
            // against that object instead of the control's context.
            this.EditButton.SetBinding(TextBox.DataContextProperty, buttonBinding);
        }

        private void EditButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.Command != null)
            {
                this.Command.Execute(this.CommandParameter);
                // The click is marked handled only when a command ran. With no Command, the click
                // keeps routing.
                e.Handled = true;
            }
        }
    }
}

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A box that shows a value of the model as text and lets the user type a new one: the value is
    /// shown through <see cref="ValueConverter"/> (e.g. in the user's units), and the text typed is written
    /// back through it when the box loses focus or Enter is pressed.
    /// </summary>
    public class EditableTextBlockControl : UserControl
    {
        /// <summary>
        /// The value edited; bound two-way by default.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text), typeof(object), typeof(EditableTextBlockControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((EditableTextBlockControl)d).ShowValue()));

        private readonly TextBox textBox = new TextBox();

        /// <summary>
        /// An empty box.
        /// </summary>
        public EditableTextBlockControl()
        {
            Content = this.textBox;
            this.textBox.LostFocus += (s, e) => WriteValue();
            this.textBox.KeyDown += OnKeyDown;
        }

        /// <summary>
        /// The value edited.
        /// </summary>
        public object Text
        {
            get => GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Turns the value into the text shown and the text typed back into a value; null shows the value as it is.
        /// </summary>
        public IValueConverter ValueConverter { get; set; }

        /// <summary>
        /// The parameter handed to <see cref="ValueConverter"/>.
        /// </summary>
        public object ValueConverterParameter { get; set; }

        private void ShowValue()
        {
            object shown = ValueConverter != null ? ValueConverter.Convert(Text, typeof(string), ValueConverterParameter, CultureInfo.CurrentCulture) : Text;
            this.textBox.Text = Convert.ToString(shown, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private void WriteValue()
        {
            Type type = Text?.GetType() ?? typeof(string);
            object value = this.textBox.Text;
            try
            {
                if (ValueConverter != null)
                {
                    value = ValueConverter.ConvertBack(this.textBox.Text, type, ValueConverterParameter, CultureInfo.CurrentCulture);
                }
                else if (type != typeof(string))
                {
                    value = Convert.ChangeType(this.textBox.Text, type, CultureInfo.CurrentCulture);
                }
            }
            catch (FormatException)
            {
                // A text that is no value leaves the value as it was.
                ShowValue();
                return;
            }

            if (value != DependencyProperty.UnsetValue && value != Binding.DoNothing)
            {
                SetCurrentValue(TextProperty, value);
                GetBindingExpression(TextProperty)?.UpdateSource();
            }

            ShowValue();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                WriteValue();
            }
        }
    }
}

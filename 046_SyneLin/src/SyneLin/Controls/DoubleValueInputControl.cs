/*
 * Edits a double through a text box, optionally formatting and parsing it through an
 * IValueConverter and a parameter. The field myValue caches the current number. UpdateEditor
 * writes it into the text box, and WriteValue parses the text back into myValue and Value;
 * WriteValue runs when focus leaves the control or Enter is released. Changes to Value, Converter
 * and ConverterParameter each update the matching field and usually redraw the text. An exception
 * during WriteValue is reported through an error MessageDialog instead of propagating.
 */
using SyneLin.Controls.Properties;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace SyneLin.Controls
{
  public partial class DoubleValueInputControl : UserControl
  {
    #region Dependency properties

    /// <summary>
    /// Dependency property for the Value property
    /// </summary>
    public static readonly DependencyProperty ValueProperty =
  DependencyProperty.Register("Value", typeof(double), typeof(DoubleValueInputControl),
      new PropertyMetadata(0d, OnValuePropertyChanged));

    /// <summary>
    /// Dependency property for the Converter property
    /// </summary>
    public static readonly DependencyProperty ConverterProperty =
  DependencyProperty.Register("Converter", typeof(IValueConverter), typeof(DoubleValueInputControl),
      new PropertyMetadata(null, OnConverterPropertyChanged));

    /// <summary>
    /// Dependency property for the ConverterParameter property
    /// </summary>
    public static readonly DependencyProperty ConverterParameterProperty =
  DependencyProperty.Register("ConverterParameter", typeof(object), typeof(DoubleValueInputControl),
      new PropertyMetadata(null, OnConverterParameterPropertyChanged));


    #endregion

    #region Attributes

    /// <summary>
    /// Kept in step with Value. WriteValue sets it before Value, so the property callback sees no
    /// difference and does not rewrite the text the user just typed.
    /// </summary>
    double myValue;
    IValueConverter myConverter;
    object myConverterParameter;

    #endregion

    #region Dependency functions

    private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DoubleValueInputControl co = d as DoubleValueInputControl;
      if (co != null)
      {
        if (e.NewValue == null)
        {
          co.myValue = double.NaN;
          co.UpdateEditor();
          return;
        }
        // Because NaN never equals itself, a NaN value always passes this check and rewrites the
        // text.
        if (co.myValue != (double)e.NewValue)
        {
          co.myValue = (double)e.NewValue;
          co.UpdateEditor();
        }
      }
    }

    /// <summary>
    /// Change the internal converter when the Converter property changes
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    private static void OnConverterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DoubleValueInputControl co = d as DoubleValueInputControl;
      if (co != null)
      {
        // Clearing the converter leaves the current text as it is until the next redraw.
        if (e.NewValue == null)
        {
          co.myConverter = null;
          return;
        }

        co.myConverter = e.NewValue as IValueConverter;
        co.UpdateEditor();
      }
    }


    /// <summary>
    /// Change the internal converter parameter when the ConverterParameter property changes
    /// </summary>
    /// <param name="d"></param>
    /// <param name="e"></param>
    private static void OnConverterParameterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      DoubleValueInputControl co = d as DoubleValueInputControl;
      if (co != null)
      {
        co.myConverterParameter = e.NewValue;
        // A null parameter is stored but does not redraw the text.
        if (co.myConverterParameter != null)
          co.UpdateEditor();
      }
    }


    #endregion

    #region Constructors

    public DoubleValueInputControl()
    {
      InitializeComponent();

      // The control's LostFocus also fires when focus leaves the inner text box, because the
      // routed event bubbles up to the control.
      this.LostFocus += new RoutedEventHandler(TextInputControl_LostFocus);

      myTextbox.MouseDoubleClick += myTextbox_MouseDoubleClick;
    }

    void myTextbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      myTextbox.SelectAll();
    }

    /// <summary>
    /// Update the Value when the textbox loses the focus
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TextInputControl_LostFocus(object sender, RoutedEventArgs e)
    {
      WriteValue();
    }

    private void WriteValue()
    {
      try
      {
        string str = string.Empty;
        if (myConverter == null)
          str = myValue.ToString();
        else
        {
          var val = myConverter.Convert(myValue, typeof(string), myConverterParameter, Thread.CurrentThread.CurrentUICulture);
          if (val != null)
            str = val.ToString();
        }

        // The text is compared with how myValue would be displayed. When they match, nothing was
        // edited and Value is not written.
        if (myTextbox.Text != str)
        {
          double value;
          // Example without a converter and with myValue 2.5: the text "3" gives 3, text that does
          // not parse keeps 2.5, and empty text gives NaN. With a converter, the ConvertBack
          // result replaces the parsed number.
          if (!double.TryParse(myTextbox.Text, out value))
            value = myValue;
          if (string.IsNullOrEmpty(myTextbox.Text))
            value = double.NaN;
          else
          {
            if (myConverter != null)
            {
              object res = null;
              try
              {
                res = myConverter.ConvertBack(myTextbox.Text, typeof(double), myConverterParameter, Thread.CurrentThread.CurrentUICulture);
              }
              finally
              {
                // A null or UnsetValue result keeps myValue. If ConvertBack throws, this block
                // still runs, but the exception then reaches the outer catch, so neither myValue
                // nor Value changes. A result that is not a boxed double fails the cast and also
                // ends in the error dialog.
                if (res != null && res != null && res != DependencyProperty.UnsetValue)
                  value = (double)res;
                else
                  value = myValue;
              }
            }
          }
          myValue = value;
          Value = value;
        }
      }
      catch
      {
        // The resource string is formatted with the rejected text as its argument.
        MessageDialog.Error(string.Format(Properties.Resources.ErrValue, myTextbox.Text));
      }
    }

    #endregion


    /// <summary>
    /// The value to display
    /// </summary>
    public double Value
    {
      get { return (double)GetValue(ValueProperty); }
      set { SetValue(ValueProperty, value); }
    }

    /// <summary>
    /// Set the converter to used to convert the bound data 
    /// </summary>
    public IValueConverter Converter
    {
      get { return (IValueConverter)GetValue(ConverterProperty); }
      set { SetValue(ConverterProperty, value); }
    }

    /// <summary>
    /// Parameter for the converter
    /// </summary>
    public object ConverterParameter
    {
      get { return GetValue(ConverterParameterProperty); }
      set { SetValue(ConverterParameterProperty, value); }
    }

    /// <summary>
    /// Update the editor's text with the converted Value
    /// </summary>
    private void UpdateEditor()
    {
      // A converter that returns null leaves the previous text in place.
      if (myConverter == null)
        myTextbox.Text = myValue.ToString();
      else
      {
        var val = myConverter.Convert(myValue, typeof(string), myConverterParameter, Thread.CurrentThread.CurrentUICulture);
        if (val != null)
          myTextbox.Text = val.ToString();
      }
    }

    protected override void OnPreviewKeyUp(KeyEventArgs e)
    {
      // Enter commits the text without leaving the field, and the preview event sees the key
      // before the text box handles it.
      if (e.Key == Key.Enter)
      {
        this.WriteValue();
      }

      base.OnPreviewKeyUp(e);


    }

  }
}

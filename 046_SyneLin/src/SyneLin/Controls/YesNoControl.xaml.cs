/*
 * Two-state toggle that shows either the Yes text or the No text on myButton, according to the
 * boolean Value property. Releasing the left mouse button on the button flips Value and pushes the
 * new value to any binding. Each change of Value, each change of YesBolted and the Loaded event go
 * through UpdateTextButton, which sets the text and makes it bold only when Value is true and
 * YesBolted is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SyneLin.Controls
{
  /// <summary>
  /// Interaction logic for YesNoControl.xaml
  /// </summary>
  public partial class YesNoControl : ContentControl
  {
    private bool myYesBolted;
    public static readonly DependencyProperty valueProperty =
      DependencyProperty.Register("Value", typeof(bool), typeof(YesNoControl),
      new PropertyMetadata(false, OnValueChanged));

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as YesNoControl).UpdateTextButton();
    }

    private string textYes;
    private string textNo;

    public YesNoControl()
    {
      textYes = "     Yes    ";
      textNo = "     No     ";
      InitializeComponent();
      this.Focusable = false;
    }

    public bool YesBolted
    {
      get { return myYesBolted; }
      set
      {
        if (myYesBolted == value)
          return;
        myYesBolted = value;
        UpdateTextButton();
      }
    }

    public bool Value
    {
      get { return (bool)GetValue(valueProperty); }
      set { SetValue(valueProperty, value); }
    }

    public string TextYes
    {
      get { return textYes; }
      set
      {
        // Custom texts are padded with ten spaces on each side, wider than the constructor's
        // defaults. They show at once only when they match the current state; otherwise they
        // appear at the next toggle.
        textYes = _Text(value);
        if (Value)
          myButton.Text = textYes;
      }
    }

    public string TextNo
    {
      get { return textNo; }
      set
      {
        textNo = _Text(value);
        if (!Value)
          myButton.Text = textNo;
      }
    }

    private string _Text(string txt)
    {
      return "          " + txt + "          ";
    }

    private void UpdateTextButton()
    {
      if (Value)
      {
        myButton.Text = textYes;
        if (myYesBolted)
          myButton.FontWeight = FontWeights.Bold;
        else
          myButton.FontWeight = FontWeights.Normal;
      }
      else
      {
        myButton.Text = textNo;
        myButton.FontWeight = FontWeights.Normal;
      }
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      UpdateTextButton();
    }

    private void myButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      Value = !Value;
      // Pushes the toggled value to the bound source when a binding exists; without one the call
      // is skipped.
      this.GetBindingExpression(valueProperty)?.UpdateSource();
    }

    private void ContentControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Dims the button to 60 percent opacity while the control is disabled.
      myButton.Opacity = (bool)e.NewValue ? 1 : 0.6;
    }
  }
}

/*
 * Shows a symbol with a subscript and a superscript, a unit with its own superscript, and a
 * tooltip made of a main text and an optional code reference. Each setter stores the value in its
 * backing field and writes it straight into a named TextBlock from the XAML, so the setters rely
 * on InitializeComponent having created those blocks. The unit text is never assigned directly.
 * Assigning Converter asks the converter to format the number 1, then splits the returned string
 * into the unit and its exponent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SyneLin.Controls
{
  /// <summary>
  /// Interaction logic for ComplexSymbolControl.xaml
  /// </summary>
  public partial class ComplexSymbolControl : UserControl
  {
    private string mainSymbol = "";

    private string subscript = "";

    private string superscript = "";

    private string toolTipMainText = "";

    private string toolTipCodeReference = "";

    public ComplexSymbolControl()
    {
      this.InitializeComponent();
    }

    public string MainSymbol
    {
      get { return mainSymbol; }
      set
      {
        mainSymbol = value;
        MainSymbolTextBlock.Text = MainSymbol;
      }
    }

    public string Subscript
    {
      get { return subscript; }
      set
      {
        subscript = value;
        SubscriptTextBlock.Text = Subscript;
      }
    }

    public string Superscript
    {
      get { return superscript; }
      set
      {
        superscript = value;
        SuperscriptTextBlock.Text = Superscript;
      }
    }

    private IValueConverter _converter;

    public IValueConverter Converter
    {
      get { return _converter; }
      set
      {
        _converter = value;
        // The converter gets the value 1 and the parameter "signOnly", and whatever string it
        // returns becomes the unit display.
        var signNumberString = _converter.Convert(1d, typeof(string), "signOnly", null).ToString();
        SetUnitSuperscript(signNumberString);
      }
    }

    /// <summary>
    /// A trailing digit becomes the unit's superscript: "m2" gives unit "m" and superscript "2",
    /// while "m10" gives "m1" and "0" because only the last character is tested. Text containing
    /// "e-" is shown whole, and so is text that does not end in a digit.
    /// </summary>
    private void SetUnitSuperscript(string value)
    {
      if (value.Contains("e-"))
      {
        UnitTextBlock.Text = value;
        UnitSuperscriptTextBlock.Text = "";
      }
      else
      {
        char lastChar = value[value.Length - 1];
        if (Int32.TryParse(lastChar.ToString(), out var number))
        {
          var valueWithoutLastNumber = value.Remove(value.Length - 1);
          UnitTextBlock.Text = valueWithoutLastNumber;
          UnitSuperscriptTextBlock.Text = number.ToString();
        }
        else
        {
          //probably error code --> only display full value
          UnitTextBlock.Text = value;
          UnitSuperscriptTextBlock.Text = "";
        }
      }
    }

    public string ToolTipMainText
    {
      get { return toolTipMainText; }
      set
      {
        toolTipMainText = value;
        ToolTipMainTextBlock.Text = ToolTipMainText;
      }
    }

    public string ToolTipCodeReference
    {
      get { return toolTipCodeReference; }
      set
      {
        toolTipCodeReference = value;
        // Setting it back to empty clears and hides the text; a null value counts as
        // not empty.
        if (toolTipCodeReference != string.Empty)
        {
          ToolTipCodeReferenceTextBlock.Text = ToolTipCodeReference;
          ToolTipCodeReferenceTextBlock.Visibility = Visibility.Visible;
        }
        else
        {
          ToolTipCodeReferenceTextBlock.Text = "";
          ToolTipCodeReferenceTextBlock.Visibility = Visibility.Collapsed;
        }
      }
    }
  }
}

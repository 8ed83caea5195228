/*
 * A property-grid text editor with two modes sharing one text box and the editing flag. In display
 * mode it shows DisplayValue. Keyboard focus or mouse capture switches it to edit mode, loading
 * EditValue. Losing focus writes any changed text to the source of the EditValue binding through
 * reflection, then shows DisplayValue again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using SyneLin.Controls.PropertyGrid.Editors;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interaction logic for StringEditor.xaml
  /// </summary>
  public partial class StringEditor : UserControl, ICustomPGEditorControl
  {
    public StringEditor()
    {
      this.InitializeComponent();
      this.text.GotKeyboardFocus += this.OnGotKeyboardFocus;
      this.text.GotMouseCapture += this.OnGotMouseCapture;
      // Leaving the text box is the only point where edited text is committed.
      this.text.LostFocus += (s, e) => { this.SwitchToDisplayMode(); };
    }

    /// <summary>
    /// A DisplayValue change reaches the text box only outside edit mode, so it never overwrites
    /// text being typed.
    /// </summary>
    public static readonly DependencyProperty DisplayValueProperty =
            DependencyProperty.Register("DisplayValue", typeof(string), typeof(StringEditor),
            new PropertyMetadata(string.Empty, new PropertyChangedCallback(OnDisplayValueChanged)));

    public static readonly DependencyProperty EditValueProperty =
        DependencyProperty.Register("EditValue", typeof(string), typeof(StringEditor),
        new PropertyMetadata(string.Empty));

    public string DisplayValue
    {
      get { return (string)GetValue(DisplayValueProperty); }
      set { SetValue(DisplayValueProperty, value); }
    }
    public string EditValue
    {
      get { return (string)GetValue(EditValueProperty); }
      set { SetValue(EditValueProperty, value); }
    }

    /// <summary>
    /// True from SwitchToEditMode until SwitchToDisplayMode.
    /// </summary>
    bool editing = false;

    public void SetFocus()
    {
        text.Focus();
    }

    private static void OnDisplayValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var editor = d as StringEditor;
      if (!editor.editing)
      {
        editor.text.Text = e.NewValue as string;
      }
    }

    private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      SwitchToEditMode();
      // Selecting everything lets the first keystroke replace the whole value.
      text.SelectAll();
    }

    private void OnGotMouseCapture(object sender, MouseEventArgs e)
    {
      SwitchToEditMode();
    }

    private void SwitchToDisplayMode()
    {
      // A null EditValue counts as empty, so an empty text box over a null value writes nothing.
      if (text.Text != (EditValue ?? string.Empty))
      {
        BindingExpression b = GetBindingExpression(EditValueProperty);
        if (b != null)
        {
          // The binding path is treated as a single property name on DataItem. A dotted path finds
          // no property, and the edit is dropped.
          var p = b.DataItem.GetType().GetProperty(b.ParentBinding.Path.Path);
          {
            if (p != null)
            {
              p.SetValue(b.DataItem, text.Text, null);
            }
          }
        }
      }
      // editing is still true during the write, so any DisplayValue change it caused was skipped
      // above. This line picks up the current value.
      text.Text = DisplayValue;
      editing = false;
    }
    private void SwitchToEditMode()
    {
      // Focus and mouse capture can both fire for one click, and this guard keeps the later one
      // from reloading EditValue over the text and its selection.
      if (!editing)
      {
        text.Text = EditValue;
        editing = true;
      }
    }
  }
}

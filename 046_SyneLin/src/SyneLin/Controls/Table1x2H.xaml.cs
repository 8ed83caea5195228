using System.Windows.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// Interaction logic for Table1x2H.xaml
  /// </summary>
  public partial class Table1x2H : UserControl, ITable1x2
  {
    public Table1x2H()
    {
      InitializeComponent();
    }

    public bool IsTwo
    {
      get;
      set;
    }

    /// <summary>
    /// Detaches the hosted controls so they can be placed in another parent once this control is
    /// discarded.
    /// </summary>
    public void Release()
    {
      //  personal references will survive this user control.
      this.leftRow.Content = null;
      this.rightRow.Content = null;
      this.Content = null;
    }

    /// <summary>
    /// With a right control, shows both panes; with null, shows left alone in place of the layout.
    /// </summary>
    public void SetContent(Control left, Control right)
    {
      if (right != null)
      {
        // right != null - set content:
        //  check if already is 2 col
        if (this.Content == this.LayoutRoot && this.leftRow.Content == left && this.rightRow.Content == right)
          return;

        // inform user about AddIn area
        left.Name = "twoColLeftContentControl";
        right.Name = "twoColRightContentControl";

        if (this.Content != this.LayoutRoot)
          this.Content = this.LayoutRoot;
        this.leftRow.Content = left;
        this.rightRow.Content = right;
        this.IsTwo = true;
      }
      else
      {
        // right == null - release content:
        if (this.Content == left)
          return;

        // inform user about AddIn area
        left.Name = "oneColContentControl";

        if (this.leftRow.Content == left)
          this.leftRow.Content = null;
        this.Content = left;
        this.IsTwo = false;
      }
    }
  }
}

using System.Windows.Controls;

namespace SyneLin.Controls
{
  /// <summary>
  /// Interaction logic for Table1x2V.xaml
  /// </summary>
  public partial class Table1x2V : UserControl, ITable1x2
  {
    public Table1x2V()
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
      this.topRow.Content = null;
      this.bottomRow.Content = null;
      this.Content = null;
    }

    /// <summary>
    /// Through the interface the second control goes on top and the first below, and a null first
    /// argument leaves only the second one.
    /// </summary>
    void ITable1x2.SetContent(Control master, Control slave)
    {
      if (master == null)
        SetContent(null, slave);
      else
        SetContent(slave, master);
    }

    public void SetContent(Control top, Control bottom)
    {
      if (top != null)
      {
        // top != null - set content:
        //  check if already is 2 rows
        if (this.Content == this.LayoutRoot && this.topRow.Content == top && this.bottomRow.Content == bottom)
          return;

        // inform user about AddIn area
        top.Name = "twoRowTopContentControl";
        bottom.Name = "twoRowBottomContentControl";

        if (this.Content != this.LayoutRoot)
          this.Content = this.LayoutRoot;
        this.topRow.Content = top;
        this.bottomRow.Content = bottom;
        this.IsTwo = true;
      }
      else
      {
        // top == null - release content:
        if (this.Content == bottom)
          return;

        // inform user about AddIn area
        bottom.Name = "oneRowContentControl";

        this.topRow.Content = null;
        this.bottomRow.Content = null;
        this.Content = bottom;
        this.IsTwo = false;
      }
    }
  }
}

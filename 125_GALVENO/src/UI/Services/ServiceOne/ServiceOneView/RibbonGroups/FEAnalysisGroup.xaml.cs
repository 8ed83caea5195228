namespace GALVENO.UI.Services.ServiceOne.ServiceOneView.RibbonGroups
{
  /// <summary>
  /// The FE analysis group of the steel service's ribbon (on its home and action tabs; the tools view
  /// model shows or hides it). Like its sibling groups it defines no controls: what it held is not in the tree.
  /// </summary>
  public partial class FEAnalysisGroup
  {
    public FEAnalysisGroup()
    {
      this.InitializeComponent();
    }
  }
}

using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// The presentation setup of the structure scene: the connection setup and the members' items.
  /// </summary>
  public class StructMemberPresentationSetup : ConnectionPresenterSetup, IStructMemberPresenterSetup
  {
    public List<IModelItem> Items { get; } = new List<IModelItem>();

    public bool ConsiderTransparency { get; set; }

    public bool HideCut { get; set; }

    public bool MergeBolts { get; set; }

    public bool ShowDetailedConnection { get; set; }

    public bool CloseWeldThroat { get; set; }

    public double ArrowLength { get; set; } = 1.0;

    public double FilletWeldSizeMaxForceScale { get; set; } = 1.0;
  }
}

using System.Collections.Generic;
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// The connection presentation setup of a structure of members: the items drawn, how the
  /// transparency, cuts, bolts and welds are shown and the scales of the forces.
  /// </summary>
  public interface IStructMemberPresenterSetup : IConnectionPresenterSetup
  {
    List<IModelItem> Items { get; }

    bool ConsiderTransparency { get; set; }

    bool HideCut { get; set; }

    bool MergeBolts { get; set; }

    bool ShowDetailedConnection { get; set; }

    bool CloseWeldThroat { get; set; }

    double ArrowLength { get; set; }

    double FilletWeldSizeMaxForceScale { get; set; }
  }
}

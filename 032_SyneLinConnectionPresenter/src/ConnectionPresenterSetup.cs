using System.Collections.Generic;
using CI.DataModel;
using ConModeler.ConnectionPlugIn;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// The presentation setup the connection scene and its pictures are drawn with; it starts with
  /// the default palette, and draws the loads and the local systems until a caller turns them off.
  /// </summary>
  public class ConnectionPresenterSetup : IConnectionPresenterSetup
  {
    public PaletteSettingData PaletteSetting { get; set; } = new PaletteSettingData();

    public List<object> SelectedItems { get; } = new List<object>();

    public double SizeOfMainElement { get; set; }

    public double MaxValueForPresentation { get; set; }

    public bool UseTexture1D { get; set; }

    public bool DeformedStructure { get; set; }

    public bool DrawMemberLabel { get; set; }

    public bool DrawPlateLabel { get; set; }

    public bool DrawConnectionLabel { get; set; }

    public bool DrawLoad { get; set; } = true;

    public bool DrawBeamModel { get; set; }

    public bool DrawBeamLCS { get; set; }

    public bool DrawMemberAxis { get; set; }

    public bool ClippingBoxEditMode { get; set; }

    public bool ClippingBoxMode { get; set; }

    public bool Report { get; set; }

    public bool DrawLCS { get; set; } = true;

    public bool DrawSolids { get; set; }
  }
}

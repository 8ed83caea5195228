using System.Collections.Generic;
using CI.DataModel;
using ConModeler.ConnectionPlugIn;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// How the presenters draw a connection in the 3D scene: the colours, the selected items, the
  /// scales and what is shown.
  /// </summary>
  public interface IConnectionPresenterSetup
  {
    PaletteSettingData PaletteSetting { get; set; }

    /// <summary>The selected parts; a supported area is one too, though it is no model item.</summary>
    List<object> SelectedItems { get; }

    /// <summary>
    /// Size of the largest member of the connection; the supports and loads are scaled to it.
    /// </summary>
    double SizeOfMainElement { get; set; }

    /// <summary>
    /// Largest load value drawn; the load arrows are scaled to it.
    /// </summary>
    double MaxValueForPresentation { get; set; }

    bool UseTexture1D { get; set; }

    bool DeformedStructure { get; set; }

    bool DrawMemberLabel { get; set; }

    bool DrawPlateLabel { get; set; }

    bool DrawConnectionLabel { get; set; }

    bool DrawLoad { get; set; }

    bool DrawBeamModel { get; set; }

    bool DrawBeamLCS { get; set; }

    bool DrawMemberAxis { get; set; }

    bool ClippingBoxEditMode { get; set; }

    bool ClippingBoxMode { get; set; }

    /// <summary>
    /// The scene is drawn for a report.
    /// </summary>
    bool Report { get; set; }
  }
}

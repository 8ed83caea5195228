using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Weldable plate; Geometry may differ from OriginalGeometry once it has been modified.
  /// </summary>
  public interface IPlate : IConnectionPart, IWeldable
  {
    ICompoundConnectionPart Assembly { get; } 
    /// <summary>
    /// The compound part that the plate belongs to: its <see cref="Assembly"/>.
    /// </summary>
    ICompoundConnectionPart CompoundPart { get; }
    IRegion3D Geometry { get; }
    IRegion3D OriginalGeometry{ get; }
    IMatrix44 LCS { get; set; }
    ConnectionPartType PartType { get; set; }
    PlateSurface CenterPlane { get; }
    PlateSurface UpperPlane { get; }
    PlateSurface LowerPlane { get; }

    BoundingBox3D GetBoundingBox();
    /// <summary>
    /// The argument is optional; calling ResetGeometry() passes null.
    /// </summary>
    void ResetGeometry(IRegion3D pltGeometry = null);

    /// <summary>
    /// Modifies the geometry into the new quadrilateral defined in Lcs coordinates of the plate
    /// </summary>
    void SetModifiedGeometry(IRegion3D modifiedGeometry);

    PlateEditorSource GetPlateEditorSource();

    /// <summary>
    /// Both the conversion table and the supported edge list are keyed by int edge indices.
    /// </summary>
    void AdaptPlateGeometry(IScriptExecutionContext context, IConnectionModel model, IRegion2D newGeometry, 
                            IDictionary<int, int> edgeConversionTable, IList<int> supportedEdges);
    int PartTypeSequenceNum { get; set; }

    string OriginalModelId { get; set; }

    PositionCode Position { get; set; }

    /// <summary>The parameters of the operation that made the plate.</summary>
    object Parameters { get; set; }
  }
}

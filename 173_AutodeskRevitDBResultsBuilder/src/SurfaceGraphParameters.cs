using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB.ResultsBuilder
{
  /// <summary>
  /// SurfaceGraphParameters and its enum classes SurfaceGraphDirectionType
  /// are parameters to control how to build a surface graph.
  /// By default the direction will be the element local plane (DirectionX = BasisX and DirectionZ = BasisZ and 
  /// the default analytical results, https://help.autodesk.com/view/RVT/2019/ENU/?guid=GUID-368B9CD1-EA3D-43A5-8C04-180094823E97.
  /// </summary>
  public class SurfaceGraphParameters
  {
    /// <summary>
    /// Direction X of the plane over to measure coordinates.
    /// </summary>
    XYZ directionX;

    /// <summary>
    /// Direction Z of the plane over to measure coordinates.
    /// </summary>
    XYZ directionZ;

    /// <summary>
    /// Current direction type: Use default, use element coordinate systems, Custom from a transform.
    /// </summary>
    SurfaceGraphDirectionType directionType;

    /// <summary>
    /// Units system of the results from the project.
    /// </summary>
    UnitsSystem unitsSystem;

    /// <summary>
    /// Constructor for the Surface Graph Parameters, default values are:
    /// - DirectionX = XYZ.BasisX.
    /// - DirectionZ = XYZ.Zero.
    /// - DirectionType = SurfaceGraphDirectionType.Default.
    /// - UnitsSystem = UnitsSystem.Unknown.
    /// </summary>
    public SurfaceGraphParameters() : this(UnitsSystem.Unknown) { }

    /// <summary>
    /// Constructor for the Surface Graph Parameters, default values are:
    /// - DirectionX = XYZ.BasisX.
    /// - DirectionZ = XYZ.Zero.
    /// - DirectionType = SurfaceGraphDirectionType.Default.
    /// </summary>
    public SurfaceGraphParameters(UnitsSystem unitsSystem)
    {
      directionType = SurfaceGraphDirectionType.Default;
      directionX = XYZ.BasisX;
      // A zero DirectionZ stands for "not set"; LocalCoordinateSystem replaces it with XYZ.BasisZ.
      directionZ = XYZ.Zero;
      this.unitsSystem = unitsSystem;
    }

    /// <summary>
    /// Constructor for the Surface Graph Parameters from a local coordinate system:
    /// - DirectionX = localCoordinateSystem.BasisX.
    /// - DirectionZ = localCoordinateSystem.BasisZ.
    /// - DirectionType = SurfaceGraphDirectionType.CustomLocalPlane.
    /// </summary>
    public SurfaceGraphParameters(UnitsSystem unitsSystem, 
      Transform localCoordinateSystem)
    {
      directionType = SurfaceGraphDirectionType.CustomLocalPlane;
      // Only the X and Z bases are kept; the transform's origin and BasisY are discarded.
      directionX = localCoordinateSystem.BasisX;
      directionZ = localCoordinateSystem.BasisZ;
      this.unitsSystem = unitsSystem;
    }

    /// <summary>
    /// Gets the coordinate system built from the X and Z directions (Z defaults to XYZ.BasisZ when zero).
    /// </summary>
    public Transform LocalCoordinateSystem
    {
      get
      {
        Transform tf = Transform.Identity;
        tf.BasisX = directionX;
        tf.BasisZ = directionZ;
        if (tf.BasisZ.IsZeroLength())
          tf.BasisZ = XYZ.BasisZ;
        // Y = Z × X gives a right-handed frame. For X = (1,0,0) and Z = (0,0,1), Y = (0,1,0). The
        // directions are not normalized or made perpendicular, so the frame is orthonormal only
        // when X and Z are unit length and perpendicular.
        tf.BasisY = tf.BasisZ.CrossProduct(tf.BasisX);
        return tf;
      }
    }

    /// <summary>
    /// Direction type: Default, element local system, custom.
    /// </summary>
    public SurfaceGraphDirectionType DirectionType
    {
      get { return directionType; }
      // Changing the type does not change the directions, and setting a direction does not change
      // the type.
      set { directionType = value; }
    }

    /// <summary>
    /// Gets and sets the direction X.
    /// </summary>
    public Autodesk.Revit.DB.XYZ DirectionX
    {
      get { return directionX; }
      set { directionX = value; }
    }

    /// <summary>
    /// Gets and sets the direction Z.
    /// </summary>
    public Autodesk.Revit.DB.XYZ DirectionZ
    {
      get { return directionZ; }
      set { directionZ = value; }
    }

    /// <summary>
    /// Gets and sets the units system of the results from the project.
    /// </summary>
    public UnitsSystem UnitsSystem
    {
      get { return unitsSystem; }
      set { unitsSystem = value; }
    }
  }
}

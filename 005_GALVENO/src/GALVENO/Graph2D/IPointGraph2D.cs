using CI.DataModel;
using CI.SceneDrw2D;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

/// <summary>
/// Functions defines
/// </summary>
namespace GALVENO.Graph2D
{
  /// <summary>
  /// Interface for Point of AFunction
  /// </summary>
  public interface IPointGraph2D
  {
    /// <summary>
    /// Point from Function
    /// </summary>
    Point GPoint();
    /// <summary>
    /// The point as it is drawn in the scene (its value scaled by Coeff, as GPoint gives it).
    /// </summary>
    Point ScenePointToDraw();
    /// <summary>
    /// Adds move to Point and returns
    /// </summary>
    Point Sum(Point move);
    /// <summary>
    /// Sets Point for poz, val
    /// </summary>
    void Set(
      double poz, 
      double val,
      double coeff,
      bool exLabels = true,
      IModelItem member = null
    );
    /// <summary>
    /// Returns the label text for this point, formatted through the given unit converter with
    /// parConverter passed as its parameter; unit may be null.
    /// </summary>
    string Text(
      IValueConverter unit,
      string parConverter
    );
    /// <summary>
    /// Same as Text, but produces the label without first checking ExLabels.
    /// </summary>
    string Text_NoTestExLabel(IValueConverter unit, string parConverter);
    /// <summary>
    /// Boolean value - Whethert point will have extreme
    /// </summary>
    bool ExLabels { get; set; }

    /// <summary>
    /// Read-only here; tells whether Align was chosen by the user instead of being left to the
    /// drawing code.
    /// </summary>
    bool UserAlign { get; }

    /// <summary>
    /// Model item linked to this point through Set; null when Set was called without one.
    /// </summary>
    IModelItem Member { get; }
    /// <summary>
    /// Align
    /// </summary>
    CI.SceneDrw2D.Scene2D.TextAlign Align { get; set; }

    /// <summary>
    /// Whether new design group has been created
    /// </summary>
    bool NewDesignGroup { get; set; }

    /// <summary>
    /// Scale factor passed to Set, read back for drawing.
    /// </summary>
    double Coeff { get; }
  }
}

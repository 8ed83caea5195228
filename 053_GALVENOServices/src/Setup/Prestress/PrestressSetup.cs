using System;
using CI.DataModel;
using CI.BasicTypes;


#pragma warning disable CS1591
namespace GALVENO.Services.Setup.Prestress
{
  /// <summary>
  /// Setup of prestress losses service
  /// </summary>
  class PrestressSetup : ElementBase, IPrestressSetup
  {
    /// <summary>
    /// Stored in radians; 3 * PI / 180 is about 0.05236, which is 3 degrees.
    /// </summary>
    private double maxAngleChange = 3 * Math.PI / 180;  // 3°

    public PrestressSetup() {
      this.maxAngleChange = 3 * Math.PI / 180;
    }

    /// <summary>
    /// Maximum angle change of tendon
    /// </summary>
    public double MaxAngleChange {
      get { return this.maxAngleChange; }
      set {
        // Differences below 1e-10 count as no change, so the model is not marked modified by a
        // rounding-level write.
        if (!GALVENO.Extension.IsEqual(this.maxAngleChange, value, 1e-10)) {
          this.maxAngleChange = value;
          this.Modify();
        }
      }
    }

  }
}

/*
 * Plain data row for one lateral restraint: an integer Id, text Type and Orientation, and numeric
 * Offset, StartPosition, EndPosition and Spacing, with no logic.
 */
using System;

namespace GALVENO.ServiceOnePresentation
{
  public class LateralRestraint
  {
    public LateralRestraint()
    {
    }
    public Int32 Id { get; set; }
    public String Type { get; set; }
    public String Orientation { get; set; }
    public Double Offset { get; set; }
    public Double StartPosition { get; set; }
    public Double EndPosition { get; set; }
    public Double Spacing { get; set; }
  }
}

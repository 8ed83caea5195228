/*
 * Plain data row for one normal restraint: an integer Id and six string properties UX, UY, UZ, RX,
 * RY and RZ, with no logic.
 */
using System;

namespace GALVENO.ServiceOnePresentation
{
  public class NormalRestraint
  {
    public NormalRestraint()
    {
    }
    public Int32 Id { get; set; }
    public String UX { get; set; }
    public String UY { get; set; }
    public String UZ { get; set; }
    public String RX { get; set; }
    public String RY { get; set; }
    public String RZ { get; set; }
  }
}

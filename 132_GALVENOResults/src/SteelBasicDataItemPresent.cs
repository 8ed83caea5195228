/*
 * Holds one row of a steel check table: beam, position Dx, combination, check value and pass flag.
 */
namespace GALVENO.Results
{
  public class SteelBasicDataItemPresent
  {

    public string Beam { get; set; }
    public double Dx { get; set; } // m
    public string Lc { get; set; }
    public double UCheck { get; set; }

    /// <summary>
    /// True -> passed
    /// false -> failed
    /// </summary>
    public bool Ok { get; set; }

    public SteelBasicDataItemPresent()
    {
    }




  }
}

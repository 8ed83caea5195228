namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Stresses of one finite element of a weld.
  /// </summary>
  public class WeldStressValuesElement
  {
    public double SigmaPerpendicular { get; set; }

    public double Taux { get; set; }

    public double Tauy { get; set; }

    public double ElementArea { get; set; }
  }
}

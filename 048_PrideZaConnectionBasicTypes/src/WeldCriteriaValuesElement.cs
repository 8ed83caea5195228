namespace PrideZa.ConnectionBasicTypes
{
  /// <summary>
  /// Equivalent strain and stress of one finite element of a weld.
  /// </summary>
  public class WeldCriteriaValuesElement
  {
    public double EquivalentStrain { get; set; }

    public double EquivalentStress { get; set; }
  }
}

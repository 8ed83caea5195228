namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Shear lug welded under a base plate.
  /// </summary>
  public interface IShearIron
  {
    /// <summary>Gets the lug's cross-section (the report prints its name, a "#id" naming a library section).</summary>
    GALVENO.StructModel.Libraries.CrossSection.ICrossSection CrossSection { get; }

    /// <summary>Gets the lug's length below the base plate.</summary>
    double Length { get; }
  }
}

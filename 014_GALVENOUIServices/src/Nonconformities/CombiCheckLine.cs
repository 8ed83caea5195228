namespace GALVENO.UI.Services.Nonconformities
{
  /// <summary>
  /// Line for a combination.
  /// </summary>
  public class CombiCheckLine
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CombiCheckLine"/> class.
    /// </summary>
    /// <param name="name">Name of the combi.</param>
    /// <param name="missing">The missing LCs.</param>
    /// <param name="moreover">The additional LCs.</param>
    public CombiCheckLine(string name, string missing, string moreover)
    {
      // Values are kept as passed; an empty list of load cases arrives as an empty string, not
      // null.
      this.Name = name;
      this.Missing = missing;
      this.Moreover = moreover;
    }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the missing.
    /// </summary>
    public string Missing { get; set; }

    /// <summary>
    /// Gets or sets the moreover.
    /// </summary>
    public string Moreover { get; set; }
  }
}

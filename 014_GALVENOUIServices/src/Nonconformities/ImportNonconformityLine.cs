namespace GALVENO.UI.Services.Nonconformities
{
  /// <summary>
  /// A model presentation of an issue entry.
  /// </summary>
  public class ImportNonconformityLine
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImportNonconformityLine"/> class.
    /// </summary>
    /// <param name="ent">The Entities.</param>
    /// <param name="descr">The problem description.</param>
    public ImportNonconformityLine(string ent, string descr)
    {
      // Both values are stored as given; empty or null strings are not replaced here.
      this.Entities = ent;
      this.Description = descr;
    }

    /// <summary>
    /// Gets or sets the entities.
    /// </summary>
    public string Entities { get; set; }

    /// <summary>
    /// Gets or sets the problem description.
    /// </summary>
    public string Description { get; set; }
  }
}

using System;
using GALVENO;

namespace PrideZa.ViewModels
{
  /// <summary>
  /// Record describing attributes of data in the list
  /// </summary>
  public class ProjectRecord
  {
    /// <summary>
    /// Parameterless constructor lets the record be created and filled through property setters.
    /// </summary>
    public ProjectRecord() { }

    /// <summary>
    /// Country code
    /// </summary>
    public CountryCode Code { get; set; }

    /// <summary>
    /// Localized date/time of created project
    /// </summary>
    public DateTime Created { get; set; }

    /// <summary>
    /// Localized date/time of created project
    /// </summary>
    public string CreatedShort => Created.ToShortString();

    /// <summary>
    /// Localized date/time of created project
    /// </summary>
    public string CreatedLong => Created.ToLongString();

    /// <summary>
    /// Localized date/time of changed project
    /// </summary>
    public DateTime Modified { get; set; }

    /// <summary>
    /// Localized date/time of changed project
    /// </summary>
    public string ModifiedShort => Modified.ToShortString();

    /// <summary>
    /// Localized date/time of changed project
    /// </summary>
    public string ModifiedLong => Modified.ToLongString();

    /// <summary>
    /// Absolute path to project directory
    /// </summary>
    public string Path { get; set; }
  }
}

using CI.DataModel;

namespace GALVENO.Services.Setup.Prestress
{
  /// <summary>
  /// Setup of the prestress losses service.
  /// </summary>
  public interface IPrestressSetup : IModelItem
  {
    /// <summary>
    /// Maximum angle change of a tendon, in radians.
    /// </summary>
    double MaxAngleChange { get; set; }
  }
}

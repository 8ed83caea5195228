using GALVENO.StructModel.Structure;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace SyneLin.Connections
{

  /// <summary>
  /// Interface that contains parameter for a line support.
  /// </summary>
  public interface ILineSupportParam
  {
    /// <summary>
    /// Gets machine operation ID. This ID can be used as a reference to object in the machine.
    /// </summary>
    /// <value>
    /// The operation ID.
    /// </value>
    int OperationId { get; }

    /// <summary>
    /// Gets machine operation name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    string Name { get; }

    /// <summary>
    /// Gets a value indicating whether this instance is active.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
    /// </value>
    bool IsActive { get; }

    /// <summary>
    /// Gets the supported plate.
    /// </summary>
    /// <value>
    /// The supported plate.
    /// </value>
    IPlate SupportedPlate { get; }

    /// <summary>
    /// Gets a value indicating whether [support whole member].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [support whole member]; otherwise, <c>false</c>.
    /// </value>
    bool FullMemberLength { get; }

    /// <summary>
    /// Gets the supporting x-position on member.
    /// </summary>
    /// <value>
    /// The supporting x-position on member.
    /// </value>
    double SupportXposition { get; }

    /// <summary>
    /// Gets length of the supporting plate in direction of x-position.
    /// </summary>
    /// <value>
    /// The length of the support.
    /// </value>
    double SupportLength { get; }

    /// <summary>
    /// Gets the type of the support.
    /// </summary>
    /// <value>
    /// The type of the support.
    /// </value>
    SupportType LineSupportType { get; }

    /// <summary>
    /// Gets the fields spacing of discrete line support.
    /// </summary>
    /// <value>
    /// The fields spacing.
    /// </value>
    double DiscreteSpacing { get; }

    /// <summary>
    /// Gets a value indicating whether [torsional restraint].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [torsional restarint]; otherwise, <c>false</c>.
    /// </value>
    ISupportGeneral TorsionalRestraint { get; }

    /// <summary>
    /// Gets a value indicating whether [lateral restraint].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [lateral restraint]; otherwise, <c>false</c>.
    /// </value>
    ISupportGeneral LateralRestraint { get; }
  }
}

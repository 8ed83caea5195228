/*
 * Read-write result record for a bolt check: tension, punching, shear, bearing and tear-out
 * resistances, unity checks and interaction, the assembly name, a detailing flag, forces and
 * bearing-plate data.
 */
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IBoltCheckResData
  {
    double BoltTensionResistance { get; set; }
    double BoltPunchingResistance { get; set; }
    double BoltShearResistance { get; set; }
    double BoltBearingResistance { get; set; }
    double TearOutResistance { get; set; }

    double UnityCheckTension { get; set; }
    double UnityCheckShear { get; set; }

    double UnityCheckShearMax { get; set; }

    double InteractionTensionShear { get; set; }
    string BoltAssemblyName { get; set; }
    bool Detailing { get; set; }
    /// <summary>
    /// Values are float arrays keyed by int, so they are single precision unlike the double
    /// properties, and the type fixes no array length.
    /// </summary>
    IDictionary<int, float[]> ForcesAllLoadCases { get; set; }
    double BoltTensionForce { get; set; }

    /// <summary>
    /// The list BoltShearForces and the scalar BoltShearForce are separate members; neither is
    /// derived from the other here.
    /// </summary>
    IList<double> BoltShearForces { get; set; }
    double BoltShearForce { get; set; }
    int NumberShearPlate { get; set; }
    double BearingCriticalDist { get; set; }
    double BearingForce { get; set; }
    double BearingPlateThickness { get; set; }
    double BearingPlateFu { get; set; }

    double BearingResistance_Bolt { get; set; }
    double BearingResistance_ConParts { get; set; }
    double Pt_HK { get; set; }
    double Ps_HK { get; set; }
    double Pbb_HK { get; set; }
  }
}

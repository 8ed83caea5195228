/*
 * Read-write result record for a preloaded bolt check. Of its 15 properties, 13 match
 * IBoltCheckResData by name and type; only Fpc and SlipResistanceCoeff are extra, so one class can
 * implement both interfaces.
 */
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IPreloadedBoltCheckResData
  {
    //for GUI
    double BoltTensionResistance { get; set; }
    double BoltPunchingResistance { get; set; }
    double BoltShearResistance { get; set; }

    double UnityCheckTension { get; set; }
    double UnityCheckShear { get; set; }

    double BoltTensionForce { get; set; }
    string BoltAssemblyName { get; set; }
    bool Detailing { get; set; }
    double Fpc { get; set; }
    IDictionary<int, float[]> ForcesAllLoadCases { get; set; }
    IList<double> BoltShearForces { get; set; }
    double BoltShearForce { get; set; }
    int NumberShearPlate { get; set; }
    double InteractionTensionShear { get; set; }
    double SlipResistanceCoeff { get; set; }
  }
}

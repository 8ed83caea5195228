/*
 * Read-write shear result for a base plate: the values V, Vr, Pbr and Vcb, a ShearIronApplied
 * flag, a unity check, a friction coefficient and an Asd flag.
 */
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IBasePlateShearCheckResData
  {
    double V { get; set; }
    double Vr { get; set; }
    double Pbr { get; set; }
    double Vcb { get; set; }
    bool ShearIronApplied { get; set; }
    double UnityCheck { get; set; }
    double FrictionCoefficient { get; set; } // American
    bool Asd { get; set; }
  }
}

using System.Collections.Generic;
using System.Runtime.Serialization;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections.Data;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Result of the shear check of a base plate: shear lug, friction or anchors.
  /// </summary>
  [DataContract]
  public class BasePlateShearCheckResData : BaseCheckResData, IBasePlateShearCheckResData, IBasePlateShearFormulasContext
  {

    [DataMember]
    public double V { get; set; }

    [DataMember]
    public double Vr { get; set; }

    [DataMember]
    public double Pbr { get; set; }

    [DataMember]
    public double Vcb { get; set; }

    [DataMember]
    public bool ShearIronApplied { get; set; }

    [DataMember]
    public double UnityCheck { get; set; }

    [DataMember]
    public double FrictionCoefficient { get; set; }

    [DataMember]
    public bool Asd { get; set; }

    [DataMember]
    public int NumOfTensionedAnchors { get; set; }

    [DataMember]
    public double Nsd { get; set; }

    [DataMember]
    public double PhiBr { get; set; }

    [DataMember]
    public double PhiC { get; set; }

    [DataMember]
    public double OmegaC { get; set; }

    [DataMember]
    public double PhiS { get; set; }

    [DataMember]
    public double Fc { get; set; }

    [DataMember]
    public double AvcConeBreakoutArea { get; set; }

    [DataMember]
    public double UnityCheckConeBreakoutResistance { get; set; }

    [DataMember]
    public double UnityCheckBearingCapacity { get; set; }

    [DataMember]
    public double ShearLugForce { get; set; }

    [DataMember]
    public double ShearLugForceComponent { get; set; }

    [DataMember]
    public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

    [DataMember]
    public double ShearLugProjectionArea { get; set; }

    [DataMember]
    public double CompForce { get; set; }

    [DataMember]
    public double alphaV { get; set; }

    [DataMember]
    public double psiAlphaV { get; set; }

    [DataMember]
    public double Kc { get; set; }

    [DataMember]
    public double ConnectorTensileArea { get; set; }

    [DataMember]
    public double ConnectorFy { get; set; }

    [DataMember]
    public double Ny { get; set; }

    [DataMember]
    public double Pa { get; set; }

    /// <summary>Shear transfer of the base plate, as the anchor grid's ShearForceTransferMethods value (0: friction).</summary>
    [DataMember]
    public int ShearForceTransfer { get; set; }

    /// <summary>Shear forces in the plate's x and y directions.</summary>
    [DataMember]
    public double Vx { get; set; }

    [DataMember]
    public double Vy { get; set; }

    /// <summary>Shear resistances in x and y; Vrdf the friction resistance.</summary>
    [DataMember]
    public double Vrdx { get; set; }

    [DataMember]
    public double Vrdy { get; set; }

    [DataMember]
    public double Vrdf { get; set; }

    /// <summary>Shear lug: its section's name, shear areas, yield strength and safety factors.</summary>
    [DataMember]
    public string ShearIronCss { get; set; }

    [DataMember]
    public double Avx { get; set; }

    [DataMember]
    public double Avy { get; set; }

    [DataMember]
    public double Fy { get; set; }

    [DataMember]
    public double GammM0 { get; set; }

    [DataMember]
    public double PhiOmega { get; set; }

    [DataMember]
    public double BearingResistance { get; set; }
  }
}

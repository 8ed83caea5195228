/*
 * Read-write values behind base-plate shear formulas: a count of tensioned anchors, normal force,
 * resistance factors, concrete strength, cone-breakout and shear-lug data, unity checks and
 * connector area and yield strength.
 */
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IBasePlateShearFormulasContext
  {
    int NumOfTensionedAnchors { get; set; }
    double Nsd { get; set; }
    double PhiBr { get; set; }
    double PhiC { get; set; }
    double OmegaC { get; set; }
    double PhiS { get; set; }
    double Fc { get; set; }
    double AvcConeBreakoutArea { get; set; }

    double UnityCheckConeBreakoutResistance { get; set; }
    double UnityCheckBearingCapacity { get; set; }
    double ShearLugForce { get; set; }
    double ShearLugForceComponent { get; set; }

    ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }
    double ShearLugProjectionArea { get; set; }
    double CompForce { get; set; }//normal design force in compression
    /// <summary>
    /// alphaV and psiAlphaV differ only in case from AlphaV and PsiAlphaV in
    /// IAnchorFormulasContext; C# names are case-sensitive, so a class implementing both needs
    /// separate members.
    /// </summary>
    double alphaV { get; set; }
    double psiAlphaV { get; set; }
    double Kc { get; set; }
    double ConnectorTensileArea { get; set; }
    double ConnectorFy { get; set; }
    double Ny { get; set; }
    double Pa { get; set; }
  }
}

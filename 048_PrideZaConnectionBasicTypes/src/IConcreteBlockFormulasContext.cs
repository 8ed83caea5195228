/*
 * Read-write values behind concrete block formulas: resistance factors, extended strengths, a
 * bearing strength, suffixed code factors, a CrtCompCheckIS value and base-plate thickness, yield
 * strength and an effective-area offset.
 */
using PrideZa.ConnectionBasicTypes.Data;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IConcreteBlockFormulasContext
  {
    /// <summary>
    /// Resistance factor for concrete
    /// </summary>
    double PhiCrt  { get; set; }

    double OmegaCrt { get; set; } //aisc

    /// <summary>
    /// FckExt1, FckExt2 and FckExt are three separate members; none is derived from the others
    /// here.
    /// </summary>
    double FckExt1 { get; set; }

    double FckExt2 { get; set; }

    double FckExt { get; set; }

    double CrtBearingStrength { get; set; }

    double Fc { get; set; }

    double BetaC_CHN { get; set; }

    double BetaL_CHN { get; set; }

    double OmegaFactor { get; set; }

    CrtCompCheckIS CrtCompCheckIS { get; set; }

    double GammaM0_IS { get; set; }

    double BasePlateThickness { get; set; }

    double BasePlateFy { get; set; }

    double EffAreaOffset { get; set; }
  }
}

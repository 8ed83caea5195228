/*
 * A plain settable row behind INLAResultTableData, filled once per cross-section end by
 * ConcreteNLAResultsDataBuilder, which never sets RebarName.
 */
using CI.Common;
using CI.ConcreteResults;
using GALVENO.UI.Services.Concrete.Tools;

namespace PrideZa.Structure.Presentation.ResultsData
{
  public class NLAResultTableData : INLAResultTableData
  {
    public NLAResultTableData()
    {
    }

    /// <summary>
    /// Receives the cross-section result's UniqueId from the builder.
    /// </summary>
    public int SectionId { get; set; }

    public string Group { get; set; }

    public string Name { get; set; }

    public double PositionX { get; set; }

    public double Stress { get; set; }

    public double CheckStress { get; set; }

    public double Strain { get; set; }

    public double CheckStrain { get; set; }

    public bool Status { get; set; }

    public string LoadEffect { get; set; }

    public int LoadEffectId { get; set; }

    /// <summary>
    /// Gets or sets the RebarName.
    /// </summary>
    public string RebarName { get; set; }
  }
}

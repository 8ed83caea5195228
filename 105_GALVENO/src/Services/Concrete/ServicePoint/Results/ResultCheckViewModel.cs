/*
 * Bundles what a result view needs for one check: the annex code, result, setup, section, active
 * combination and presentation type. The constructor switches on explanations and non-conformities
 * and sets concrete, reinforcement and tendon output to detailed; callers may change these
 * afterwards. Reference points and the document setting are plain settable properties. A helper
 * turns a combination type into its display text.
 */
using System.Collections.Generic;
using System.Windows;

using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.Services.Concrete.ServicePoint.Results {
  public class ResultCheckViewModel {

    /// <summary>
    /// typePresentResult defaults to SectionPoint, and sectionDocSetting defaults to null when
    /// omitted.
    /// </summary>
    public ResultCheckViewModel(NationalAnnexCode annexCode, IResultCheckBase result, ICalculationSetup setup, IReinforcedSection reinfSection, ActualResultCombi actualResultCombi, TypePresentResult typePresentResult = TypePresentResult.SectionPoint, ISectionDocumentSetting sectionDocSetting = null) {
      AnnexCode = annexCode;
      AddExplanations = true;
      AddNonConformities = true;
      TypeDetailedConcrete = DetailedResultInPoint.Detailed;
      TypeDetailedReinforcement = DetailedResultInPoint.Detailed;
      TypeDetailedTendon = DetailedResultInPoint.Detailed;

      Result = result;
      Setup = setup;

      ReinfSection = reinfSection;
      ActualResultCombi = actualResultCombi;
      TypePresentCurrentResult = typePresentResult;
      SectionDocSetting = sectionDocSetting;
    }

    public NationalAnnexCode AnnexCode { get; private set; }
    public IResultCheckBase Result { get; private set; }
    public ICalculationSetup Setup { get; private set; }

    public bool AddExplanations { get; set; }
    public bool AddNonConformities { get; set; }
    public IReinforcedSection ReinfSection { get; private set; }
    public ActualResultCombi ActualResultCombi { get; private set; }

    public DetailedResultInPoint TypeDetailedConcrete { get; set; }
    public DetailedResultInPoint TypeDetailedReinforcement { get; set; }
    public DetailedResultInPoint TypeDetailedTendon { get; set; }

    public TypePresentResult TypePresentCurrentResult { get; private set; }

    /// <summary>
    /// This is not set by the constructor, so it holds the default Point (0,0) until assigned.
    /// </summary>
    public Point ReferencePoint { get; set; }

    /// <summary>
    /// This stays null until a caller assigns it.
    /// </summary>
    public IDictionary<double, Point> ReferencePoints { get; set; }

    public ISectionDocumentSetting SectionDocSetting { get; set; }

    /// <summary>
    /// Accidental and Fundamental map to their resource texts. Empty and any value not listed
    /// return an empty string, so the caller cannot tell an empty type from an unknown one.
    /// </summary>
    internal string ActualResutlCombinationName(CombinationType combiType) {
      switch (combiType) {
        case CombinationType.Accidental:
          return Resources.Accidental;

        case CombinationType.Fundamental:
          return Resources.Fundamental;

        case CombinationType.Empty:
        default:
          return string.Empty;
      }
    }
  }
}

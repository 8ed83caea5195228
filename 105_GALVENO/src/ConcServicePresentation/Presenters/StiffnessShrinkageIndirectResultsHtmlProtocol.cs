/*
 * Builds the stiffness, shrinkage and cross-section characteristic tables for an HTML results
 * protocol. Each class derives from HtmlTable and passes a ResourceDictionary to its base, which
 * supplies localized headers and explanations. Each class also stores one result object or a list
 * of them. Its Table() method pairs a list of column definitions with a list of row objects and
 * returns them as a SimpleTable. Each column definition holds a key, a header symbol, a unit
 * converter and an explanation text. Most rows are view models built from a result with an integer
 * index, and extra rows are added only when the matching result data is present.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.ServicesCommon.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{

  /// <summary>
  /// Single-row table of reinforcement areas, the ζ and β coefficients and two steel stresses for
  /// one load combination.
  /// </summary>
  public class HtmlTableImmediateResultsStiffness : HtmlTable
  {
    /// <summary>
    /// Result for one combination, set once in the constructor and used as the table's only row.
    /// </summary>
    private readonly ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;

    public HtmlTableImmediateResultsStiffness(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi) : base(resources)
    {
      this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
    }

    public override SimpleTable Table()
    {

      // WriteSubscriptValue builds headers such as A with subscript s. All three area columns
      // share PLLConverter for unit conversion.
      TableColumnDefinition tableColumnIndexNum = new TableColumnDefinition("As", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new PLLConverter(), Resources.DictionaryConcreteResultsString_AsCharacteristicsExplanation, true);

      TableColumnDefinition tableColumnA = new TableColumnDefinition("Ast", ProtocolHelpersCs.WriteSubscriptValue("A", "st"), new PLLConverter(), Resources.DictionaryConcreteResultsString_AstCharacteristicsExplanation, true);

      TableColumnDefinition tableColumnB = new TableColumnDefinition("Asc", ProtocolHelpersCs.WriteSubscriptValue("A", "sc"), new PLLConverter(), Resources.DictionaryConcreteResultsString_AscCharacteristicsExplanation, true);

      // ζ and β both use CoeffConverter and take a plain Greek letter as header, with no
      // subscript.
      TableColumnDefinition tableColumnZeta = new TableColumnDefinition("Zeta", "ζ", new CoeffConverter(), Resources.DictionaryConcreteResultsString_StiffnessDistributionCoefficient, true);

      TableColumnDefinition tableColumnBeta = new TableColumnDefinition("Beta", "β", new CoeffConverter(), Resources.DictionaryConcreteResultsString_StiffnessBetaCoefficient, true);

      // Both steel stress columns use StressConverter. They differ only in the "sr" and "ss"
      // subscripts and their explanation texts.
      TableColumnDefinition tableColumnSigmaSr = new TableColumnDefinition("Sigma_sr", ProtocolHelpersCs.WriteSubscriptValue("σ", "sr"), new StressConverter(), Resources.DictionaryConcreteResultsString_StiffnessSigmaSrExplanation, true);

      TableColumnDefinition tableColumnSigmaSs = new TableColumnDefinition("Sigma_ss", ProtocolHelpersCs.WriteSubscriptValue("σ", "ss"), new StressConverter(), Resources.DictionaryConcreteResultsString_StiffnessSigmaSsExplanation, true);

      // The order of this list is the column order handed to SimpleTable.
      List<TableColumnDefinition> columnDescriptions = new List<TableColumnDefinition>()
      {
        tableColumnIndexNum,
        tableColumnA,
        tableColumnB,
        tableColumnZeta,
        tableColumnBeta,
        tableColumnSigmaSr,
        tableColumnSigmaSs
      };

      // The result object itself is the row here, with no view-model wrapper, unlike the shrinkage
      // and stiffness tables below.
      List<object> rowItemsFinal = new List<object>();
      rowItemsFinal.Add(resSLSStiffnessOneCombi);

      if (rowItemsFinal.Count == 0)
        return null;
      return new SimpleTable(rowItemsFinal, columnDescriptions);
    }


  }

  /// <summary>
  /// Single-row table of the shrinkage strain, the shrinkage curvatures and the resulting curvature
  /// for one combination.
  /// </summary>
  public class HtmlTableShrinkage : HtmlTable
  {
    private readonly ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;

    public HtmlTableShrinkage(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi) : base(resources)
    {
      this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
    }

    public override SimpleTable Table()
    {
      // Shrinkage-specific explanations come from the fully qualified ServicePoint
      // Properties.Resources. Inside this class the bare name Resources refers to the inherited
      // member, so the qualification is needed to reach the other resource class.
      TableColumnDefinition tableColumnEpscs = new TableColumnDefinition("Epscs", ProtocolHelpersCs.WriteSubscriptValue("ε", "cs"), new StrainConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TotalStrainDueShrinkage, true);
      // The "cs,I" and "cs,II" subscripts tell the two curvature columns apart. Both columns, and
      // the resulting curvature column below, use CurvatureConverter.
      TableColumnDefinition tableColumnRcsUnCr = new TableColumnDefinition("RcsUnCr", ProtocolHelpersCs.WriteSubscriptValue("1/r", "cs,I"), new CurvatureConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CurvatureDueShrinkagetedUncrackedCss, true);
      TableColumnDefinition tableColumnRcsCr = new TableColumnDefinition("RcsCr", ProtocolHelpersCs.WriteSubscriptValue("1/r", "cs,II"), new CurvatureConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.CurvatureDueShrinkagetedCrackedCss, true);
      // This ζ header carries the subscript "lt", while the immediate stiffness table shows a
      // plain ζ, even though both use the same explanation resource.
      TableColumnDefinition tableColumnZeta = new TableColumnDefinition("Zeta", ProtocolHelpersCs.WriteSubscriptValue("ζ", "lt"), new CoeffConverter(), Resources.DictionaryConcreteResultsString_StiffnessDistributionCoefficient, true);
      TableColumnDefinition tableColumnRcs = new TableColumnDefinition("Rcs", ProtocolHelpersCs.WriteSubscriptValue("1/r", "cs"), new CurvatureConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultingCurvatureDueShrinkage, true);


      List<TableColumnDefinition> columnDescriptions = new List<TableColumnDefinition>()
      {
        tableColumnEpscs,
        tableColumnRcsUnCr,
        tableColumnRcsCr,
        tableColumnZeta,
        tableColumnRcs
      };

      // The one row is a StiffnessShrinkageVM wrapped around the stored result.
      return new SimpleTable(new List<object>() { new StiffnessShrinkageVM(resSLSStiffnessOneCombi) }, columnDescriptions);
    }
  }

  /// <summary>
  /// Shrinkage cross-section characteristics table with one or two rows, depending on whether
  /// Shrinkage_II is set.
  /// </summary>
  public class HtmlTableShrinkageCssChar : HtmlTable
  {
    /// <summary>
    /// Not readonly, but assigned only in the constructor.
    /// </summary>
    private ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;

    public HtmlTableShrinkageCssChar(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi) : base(resources)
    {
      this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
    }

    public override SimpleTable Table()
    {
      // The type column has a null converter because it holds text rather than a unit value. Its
      // header and explanation both come from the resource dictionary.
      TableColumnDefinition tableColumnStiffnessType = new TableColumnDefinition("TableShrinkageType", Resources.DictionaryConcreteResultsString_TableStiffnessType, null, Resources.DictionaryConcreteResultsString_StiffnessTypeExplanation, true);
      TableColumnDefinition tableColumnAlfaE = new TableColumnDefinition("AlfaE", ProtocolHelpersCs.WriteSubscriptValue("α", "e"), new CoeffConverter(), Resources.DictionaryConcreteResultsString_TableShrinkageExplanationAlfaE, true);
      TableColumnDefinition tableColumnXu = new TableColumnDefinition("Xu", "x", new PLConverter(), Resources.DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone, true);
      TableColumnDefinition tableColumnA = new TableColumnDefinition("A", "A", new PLLConverter(), GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ShrinkageCssCharA, true);
      TableColumnDefinition tableColumnS = new TableColumnDefinition("S", "S", new PLLLConverter(), Resources.DictionaryConcreteResultsString_TableShrinkageExplanationS, true);
      TableColumnDefinition tableColumnI = new TableColumnDefinition("I", ProtocolHelpersCs.WriteSubscriptValue("I", "y"), new PLLLLConverter(), Resources.DictionaryConcreteResultsString_TableShrinkageExplanationI, true);

      List<TableColumnDefinition> columnDescriptions = new List<TableColumnDefinition>()
      {
        tableColumnStiffnessType,
         tableColumnAlfaE,
        tableColumnXu,

        tableColumnA,
        tableColumnS,
        tableColumnI,
      };

      // The row with index 0 is always added, whatever the result contains.
      List<object> rowItemsStressFinal = new List<object>();
      rowItemsStressFinal.Add(new StiffnessShrinkageCssCharVM(resSLSStiffnessOneCombi, 0));

      // The row with index 1 is added only when Shrinkage_II is non-null. With a null Shrinkage_II
      // the table has a single row.
      if (resSLSStiffnessOneCombi.Shrinkage_II != null)
      {
        rowItemsStressFinal.Add(new StiffnessShrinkageCssCharVM(resSLSStiffnessOneCombi, 1));
      }

      return new SimpleTable(rowItemsStressFinal, columnDescriptions);
    }


  }

  /// <summary>
  /// Table of intermediate results - shrinkage, clear chateristics of CSS - characteristics zero or crack
  /// </summary>
  ///
  [System.Obsolete]
  public class HtmlTableShrinkageIntermediateResults : HtmlTable
  {
    /// <summary>
    /// Result for one combination, assigned only in the constructor.
    /// </summary>
    private ResSLSStiffnessOneCombi resSLSStiffnessOneCombi;

    public HtmlTableShrinkageIntermediateResults(ResourceDictionary resources, ResSLSStiffnessOneCombi resSLSStiffnessOneCombi) : base(resources)
    {
      this.resSLSStiffnessOneCombi = resSLSStiffnessOneCombi;
    }

    /// <summary>
    /// Unlike HtmlTableShrinkageCssChar, this table adds shrinkage curvature and strain columns and
    /// drops the x and A columns.
    /// </summary>
    public override SimpleTable Table()
    {
      TableColumnDefinition tableColumnStiffnessType = new TableColumnDefinition(
        "TableShrinkageType",
        Resources.DictionaryConcreteResultsString_TableStiffnessType,
        null,
        Resources.DictionaryConcreteResultsString_StiffnessTypeExplanation,
        true);
      TableColumnDefinition tableColumnRsh = new TableColumnDefinition(
        "Rsh",
        ProtocolHelpersCs.WriteSubscriptValue("1/r", "cs"),
        new CurvatureConverter(),
        Resources.DictionaryConcreteResultsString_TableShrinkage,
        true);
      TableColumnDefinition tableColumnEpscs = new TableColumnDefinition(
        "ShrinkageCoefficient",
        ProtocolHelpersCs.WriteSubscriptValue("ε", "cs"),
        new StrainConverter(),
        Resources.DictionaryConcreteResultsString_TableShrinkageExplanationEpscs,
        true);
      TableColumnDefinition tableColumnAlfaE = new TableColumnDefinition(
        "AlfaE",
        ProtocolHelpersCs.WriteSubscriptValue("α", "e"),
        new CoeffConverter(),
        Resources.DictionaryConcreteResultsString_TableShrinkageExplanationAlfaE,
        true);
      TableColumnDefinition tableColumnS = new TableColumnDefinition(
        "S",
        "S",
        new PLLLConverter(),
        Resources.DictionaryConcreteResultsString_TableShrinkageExplanationS,
        true);
      TableColumnDefinition tableColumnI = new TableColumnDefinition(
        "I",
        ProtocolHelpersCs.WriteSubscriptValue("I", "y"),
        new PLLLLConverter(),
        Resources.DictionaryConcreteResultsString_TableShrinkageExplanationI,
        true);

      List<TableColumnDefinition> columnDescriptions = new List<TableColumnDefinition>()
      {
        tableColumnStiffnessType,
        tableColumnRsh,
         tableColumnEpscs,
        tableColumnAlfaE,
        tableColumnS,
        tableColumnI,
      };
      List<object> rowItemsStressFinal = new List<object>();
      // Row 0 is always built. This view model, unlike StiffnessShrinkageCssCharVM, also receives
      // the resource dictionary.
      rowItemsStressFinal.Add(new CrossSectionCharacteristicsShrinkageVM(resources, resSLSStiffnessOneCombi, 0));
      // As in the newer table, the index 1 row depends only on Shrinkage_II being non-null.
      if (resSLSStiffnessOneCombi.Shrinkage_II != null)
      {
        rowItemsStressFinal.Add(new CrossSectionCharacteristicsShrinkageVM(resources, resSLSStiffnessOneCombi, 1));
      }

      if (rowItemsStressFinal.Count == 0)
        return null;
      return new SimpleTable(rowItemsStressFinal, columnDescriptions);
    }


  }



  /// <summary>
  /// Cross-section characteristics for stiffness: two rows from the extreme combination, if
  /// present, then one row per combination result.
  /// </summary>
  public class HtmlTableStiffnessCssChar : HtmlTable
  {
    private readonly ResSLSStiffnessEC2 resSLSStiffness;
    /// <summary>
    /// Forwarded unchanged to every row view model. This class never reads it for anything else.
    /// </summary>
    private readonly bool toCenterOfGravityOfTransformedCSS;

    public HtmlTableStiffnessCssChar(ResourceDictionary resources, ResSLSStiffnessEC2 resSLSStiffness, bool toCenterOfGravityOfTransformedCSS) : base(resources)
    {
      this.resSLSStiffness = resSLSStiffness;
      this.toCenterOfGravityOfTransformedCSS = toCenterOfGravityOfTransformedCSS;
    }

    public override SimpleTable Table()
    {
      TableColumnDefinition tableColumnStiffnessType = new TableColumnDefinition(
        "TableStiffnessType",
        Resources.DictionaryConcreteResultsString_TableStiffnessType,
        null,
        Resources.DictionaryConcreteResultsString_StiffnessTypeExplanation,
        true);
      TableColumnDefinition tableColumnAlfaE = new TableColumnDefinition(
        "AlfaE",
        ProtocolHelpersCs.WriteSubscriptValue("α", "e"),
        new CoeffConverter(),
        Resources.DictionaryConcreteResultsString_TableShrinkageExplanationAlfaE,
        true);
      TableColumnDefinition tableColumnXu = new TableColumnDefinition(
        "Xu",
        "x",
        new PLConverter(),
        Resources.DictionaryConcreteResultsString_ExplanationDepthOfCompressionZone,
        true);
      // The centroid coordinates t_y and t_z share PLConverter with the compression zone depth x.
      TableColumnDefinition tableColumnCgY = new TableColumnDefinition(
        "Cgy",
        ProtocolHelpersCs.WriteSubscriptValue("t", "y"),
        new PLConverter(),
        Resources.DictionaryConcreteResultsString_StiffnessTyExplanation,
        true);
      TableColumnDefinition tableColumnCgZ = new TableColumnDefinition(
        "Cgz",
        ProtocolHelpersCs.WriteSubscriptValue("t", "z"),
        new PLConverter(),
        Resources.DictionaryConcreteResultsString_StiffnessTzExplanation,
        true);
      TableColumnDefinition tableColumnA = new TableColumnDefinition(
        "A",
        "A",
        new PLLConverter(),
        Resources.DictionaryConcreteResultsString_AIdealCharacteristicsExplanation,
        true);
      // Iy and Iz both use PLLLLConverter. Only their subscripts and explanations differ.
      TableColumnDefinition tableColumnIy = new TableColumnDefinition(
        "Iy",
        ProtocolHelpersCs.WriteSubscriptValue("I", "y"),
        new PLLLLConverter(),
        Resources.DictionaryConcreteResultsString_IyIdealCharacteristicsExplanation,
        true);
      TableColumnDefinition tableColumnIz = new TableColumnDefinition(
        "Iz",
        ProtocolHelpersCs.WriteSubscriptValue("I", "z"),
        new PLLLLConverter(),
        Resources.DictionaryConcreteResultsString_IzIdealCharacteristicsExplanation,
        true);

      List<TableColumnDefinition> columnDescriptions = new List<TableColumnDefinition>()
      {
        tableColumnStiffnessType,
        tableColumnAlfaE,
        tableColumnXu,
        tableColumnCgY,
        tableColumnCgZ,
        tableColumnA,
        tableColumnIy,
        tableColumnIz
      };

      List<object> rowItemsStiffness = new List<object>();

      // The pattern match adds rows only when StiffnessExtremeCombi is the
      // ResSLSStiffnessOneCombiEC2 type. A null value or any other type adds nothing, and those
      // two rows are then missing from the start of the table.
      if (resSLSStiffness.StiffnessExtremeCombi is ResSLSStiffnessOneCombiEC2 extremeCombi)
      {

        // The same extreme result object yields two rows, with index 0 and index 1.
        rowItemsStiffness.Add(new StiffnessCssCharVM(extremeCombi, 0, toCenterOfGravityOfTransformedCSS));
        rowItemsStiffness.Add(new StiffnessCssCharVM(extremeCombi, 1, toCenterOfGravityOfTransformedCSS));
      }

      // OfType skips null entries and entries of other types, and ToList copies the filtered
      // sequence before the loop runs. CombiResults itself must be non-null, because OfType throws
      // on a null source.
      foreach (ResSLSStiffnessOneCombi stiffness in resSLSStiffness.CombiResults.OfType<ResSLSStiffnessOneCombi>().ToList())
      {
        // Each kept combination gives one row with index 2. Example: an extreme result plus three
        // combinations gives 2 + 3 = 5 rows.
        rowItemsStiffness.Add(new StiffnessCssCharVM(stiffness, 2, toCenterOfGravityOfTransformedCSS));
      }

      // With no extreme result and no matching combinations, an empty table is returned, never
      // null.
      return new SimpleTable(rowItemsStiffness, columnDescriptions);
    }
  }

  /// <summary>
  /// Stiffness and curvature table covering a list of combinations, with the rows grouped by
  /// view-model index.
  /// </summary>
  public class HtmlTableStiffnessCurvatures : HtmlTable
  {
    /// <summary>
    /// The list's first element also supplies the two leading rows. The list must be non-null,
    /// since Table() reads Count at once.
    /// </summary>
    private readonly IList<ResSLSStiffnessOneCombi> resSLSStiffnessOneCombiList;
    private readonly bool toCenterOfGravityOfTransformedCSS;

    public HtmlTableStiffnessCurvatures(ResourceDictionary resources, IList<ResSLSStiffnessOneCombi> resSLSStiffnessOneCombiList, bool toCenterOfGravityOfTransformedCSS) : base(resources)
    {
      this.resSLSStiffnessOneCombiList = resSLSStiffnessOneCombiList;
      this.toCenterOfGravityOfTransformedCSS = toCenterOfGravityOfTransformedCSS;
    }

    public override SimpleTable Table()
    {
      TableColumnDefinition tableColumnStiffnessType = new TableColumnDefinition(
        "TableStiffnessType",
        Resources.DictionaryConcreteResultsString_TableStiffnessType,
        null,
        Resources.DictionaryConcreteResultsString_StiffnessTypeExplanation,
        true);
      // EA uses AxialStiffnessConverter, while both EI columns use BendingStiffnessConverter.
      TableColumnDefinition tableColumnEax = new TableColumnDefinition(
        "EAx",
        ProtocolHelpersCs.WriteSubscriptValue("EA", "x"),
        new AxialStiffnessConverter(),
        Resources.DictionaryConcreteResultsString_StiffnessEAExplanation,
        true);
      TableColumnDefinition tableColumnEiy = new TableColumnDefinition(
        "EIy",
        ProtocolHelpersCs.WriteSubscriptValue("EI", "y"),
        new BendingStiffnessConverter(),
        Resources.DictionaryConcreteResultsString_StiffnessEIyExplanation,
        true);
      TableColumnDefinition tableColumnEiz = new TableColumnDefinition(
        "EIz",
        ProtocolHelpersCs.WriteSubscriptValue("EI", "z"),
        new BendingStiffnessConverter(),
        Resources.DictionaryConcreteResultsString_StiffnessEIzExplanation,
        true);
      // The Rx column shows a strain, ε_x, through StrainConverter, while Ry and Rz are
      // curvatures.
      TableColumnDefinition tableColumnRx = new TableColumnDefinition(
        "Rx",
        ProtocolHelpersCs.WriteSubscriptValue("ε", "x"),
        new StrainConverter(),
        Resources.DictionaryConcreteResultsString_CurvatureRxExplanation,
        true);
      TableColumnDefinition tableColumnRy = new TableColumnDefinition(
        "Ry",
        ProtocolHelpersCs.WriteSubscriptValue("1/r", "y"),
        new CurvatureConverter(),
        Resources.DictionaryConcreteResultsString_CurvatureRyExplanation,
        true);
      TableColumnDefinition tableColumnRz = new TableColumnDefinition(
        "Rz",
        ProtocolHelpersCs.WriteSubscriptValue("1/r", "z"),
        new CurvatureConverter(),
        Resources.DictionaryConcreteResultsString_CurvatureRzExplanation,
        true);
      List<TableColumnDefinition> columnDescriptions = new List<TableColumnDefinition>()
      {
        tableColumnStiffnessType,
        tableColumnEax,
        tableColumnEiy,
        tableColumnEiz,
        tableColumnRx,
        tableColumnRy,
        tableColumnRz
      };

      List<object> rowItemsStiffness = new List<object>();

      // Rows with indices 0 and 1 come only from element 0. The Count guard keeps an empty list
      // from being indexed.
      if (resSLSStiffnessOneCombiList.Count > 0)
      {
        rowItemsStiffness.Add(new StiffnessCurvatureVM(resSLSStiffnessOneCombiList[0], 0, toCenterOfGravityOfTransformedCSS));
        rowItemsStiffness.Add(new StiffnessCurvatureVM(resSLSStiffnessOneCombiList[0], 1, toCenterOfGravityOfTransformedCSS));
      }

      // First pass: every combination, including element 0, adds a row with index 2.
      for (int i = 0; i < resSLSStiffnessOneCombiList.Count; i++)
      {
        rowItemsStiffness.Add(new StiffnessCurvatureVM(resSLSStiffnessOneCombiList[i], 2, toCenterOfGravityOfTransformedCSS));
      }
      // Second pass with index 3, so rows are grouped by index rather than by combination.
      // Example: with three combinations the order is element 0 with index 0, element 0 with index
      // 1, the three combinations with index 2, then the three with index 3, giving 8 rows.
      for (int i = 0; i < resSLSStiffnessOneCombiList.Count; i++)
      {
        rowItemsStiffness.Add(new StiffnessCurvatureVM(resSLSStiffnessOneCombiList[i], 3, toCenterOfGravityOfTransformedCSS));
      }

      // Only an empty list leaves zero rows. In that case the method returns null rather than an
      // empty table, so callers must handle null.
      if (rowItemsStiffness.Count == 0)
        return null;
      return new SimpleTable(rowItemsStiffness, columnDescriptions);
    }
  }
}

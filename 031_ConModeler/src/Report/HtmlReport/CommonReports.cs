/*
 * Builds the result chapters of a connection's HTML report by appending HTML to a shared
 * StringBuilder, each public method reading one result list from ConnItemReportModel. Most
 * sections follow one pattern: a chapter header whose anchor name carries a fresh GUID, then a
 * table from ProtocolHelpers.WriteSimpleTable built from the list and a column list made by a
 * private Get...ColDef helper. Symbol explanations are either written inline as a small table
 * (ExplanationTableType 0) or added, without duplicates, to the caller's explanationTable list
 * (type 1), so several sections can feed one shared legend. The capacity and stiffness sections
 * also render a chart per result row to a PNG in model.OutputDir on the WPF dispatcher thread and
 * link it by file name. The methods only append, so the report order is the order in which they
 * are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.Geometry;
using ConModeler.ConnectionPlugIn;
using System.Windows;
using System.IO;
using SyneLin.WsLibCssService;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using ProtocolHelpers = GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs;

using PrideZa.ReportTools;
using CI.Common.UnitConverters;
using ConModeler.ConnectionPlugIn.Tasks._04_Check;

namespace ConModeler.Report.HtmlReport
{
  /// <summary>
  /// Common result sections of the connection report.
  /// </summary>
  internal static class CommonReports
  {
    #region methods

    /// <summary>
    /// Prints out the total capacity section.
    /// </summary>
    /// <param name="sb"></param>
    /// <param name="model"></param>
    public static void AddResTableTotalCapacity(StringBuilder sb, ConnItemReportModel model)
    {
      // TotalCapacity must not be null; an empty list skips the whole section, header included, so
      // connections without capacity results get no trace of this chapter.
      IList<AnalysisCheckResData> tcr = model.TotalCapacity;
      if (tcr.Any())
      {

        var rm = Properties.Resources.ResourceManager;
        // The GUID suffix keeps the anchor name unique when a report holds this section more than
        // once, and the same name later prefixes the diagram files, e.g.
        // ResTable_TotalCapacity_<guid>1.png for the first row.
        string chbName = "ResTable_TotalCapacity_" + Guid.NewGuid();
        string itemName = rm.GetString("AnalysisType_TotalCapacity", model.RequiredCulture);
        // Section titles use header level 3, while sub-blocks such as design data and explanations
        // use level 4, so they nest under their section.
        sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemName, chbName, false, false, model.RequiredCulture));

        // The table reads each AnalysisCheckResData row through the two column paths defined in
        // GetTotalCapacityResultsTableColDef and formats values for model.RequiredCulture.
        var simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(tcr, GetTotalCapacityResultsTableColDef(model.RequiredCulture))
        {
          UseAlternatingRowBackground = false
        }, model.RequiredCulture).ToHtmlString();
        sb.Append(simpleTableHtml);  // pest table

        // output diagrams
        int fileCnt = 1;
        // One diagram per result row, in table order; fileCnt starts at 1 and is raised after each
        // row, so the nth row's image is named chbName + n + ".png".
        foreach (var AnalysisCheckResData in model.TotalCapacity)
        {
          // The delegate below captures stiffData; Invoke runs it to completion before the next
          // iteration, so each run draws the current row.
          var stiffData = AnalysisCheckResData;
          var fn = Path.Combine(model.OutputDir, chbName + fileCnt + ".png");
          // Dispatcher.Invoke is synchronous: the chart control is built and rendered on the
          // application's UI thread, where WPF controls must live, and this method waits until
          // that work ends before it appends the image tag.
          Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(delegate
            {
              var viewport = new SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter();
              var chartModel = StiffnessChartModelFactory.CreateCapacityDiagram(string.Empty, stiffData);
              // When the factory returns no chart model, no PNG is drawn for this row.
              if (chartModel != null)
              {
                viewport.CreateChart(chartModel);
                // Renders the chart viewport into the PNG at fn with a width of 600 and a height
                // of 400.
                SyneLin.Controls.Tools.DrawControlIntoPNGCommand.Execute(
                  new SyneLin.Controls.Tools.DrawControlIntoPNGCommandArg
                  {
                    FileName = fn,
                    Control = viewport.GetViewport(),
                    Height = 400,
                    Width = 600
                  });
              }

            }));
          // Only the file name goes into src, so the link resolves relative to the page; the HTML
          // must sit in the same folder as the PNGs in model.OutputDir for the image to load.
          sb.Append(string.Format(@"<img src=""{0}"" alt="""" />
", Path.GetFileName(fn)));
          // The caption fills the AnalysisType_TotalCapacity resource format with the localized
          // chapter title, then appends ", " and the row's load case.
          sb.AppendFormat("<br /><span>{0}</span> <br/>", string.Format(Properties.Resources.AnalysisType_TotalCapacity, itemName)
            + ", " + stiffData.LoadCase);
          fileCnt++;
        }
      }
    }

    /// <summary>
    /// The total capacity table has two columns: the load case under the localized Loads header and
    /// AppliedLoadPercentage under the Resistance header.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetTotalCapacityResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
    {
      var rm = Properties.Resources.ResourceManager;
      var speConv = new SpecialCharactersConverter();

      var checkStatusConv = new SyneLin.WsBase.Converters.CheckStatusConverter();
      var statusCheckValueConv = new CheckValueConverter();

      var tableColDef = new List<TableColumnDefinition>();

      // The first argument is the row property path (see the Item1./Item2 paths used for tuples
      // below), the second the header text and the third the converter applied to the cell value.
      tableColDef.Add(new TableColumnDefinition("LoadCase", rm.GetString(("Loads"), cultureInfo), speConv));
      tableColDef.Add(new TableColumnDefinition("AppliedLoadPercentage", rm.GetString(("Resistance"), cultureInfo), statusCheckValueConv));

      return tableColDef;
    }

    /// <summary>
    /// Prints out the table summary section.
    /// </summary>
    /// <param name="sb"></param>
    /// <param name="model"></param>
    public static void AddResTableSummary(StringBuilder sb, ConnItemReportModel model)
    {
      // Unlike the other sections, the summary has no emptiness check: its header and table are
      // written even when model.Summary holds no rows.
      var rm = Properties.Resources.ResourceManager;
      string chbName = "ResTable_CB_" + Guid.NewGuid();
      string itemName = rm.GetString("Summary", model.RequiredCulture);
      sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemName, chbName, false, false, model.RequiredCulture));

      var simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(model.Summary, GetSummaryResultsTableColDef(model.RequiredCulture))
      {
        UseAlternatingRowBackground = false
      }, model.RequiredCulture).ToHtmlString();
      sb.Append(simpleTableHtml);  // pest table
     
    }


    /// <summary>
    /// Summary columns are the item name, the unity check message and the check status; CheckStatus
    /// is given no converter.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetSummaryResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
    {
      var rm = Properties.Resources.ResourceManager;
      var speConv = new SpecialCharactersConverter();

      var checkStatusConv = new SyneLin.WsBase.Converters.CheckStatusConverter();

      var tableColDef = new List<TableColumnDefinition>();

      tableColDef.Add(new TableColumnDefinition("Name", rm.GetString(("Name"), cultureInfo), speConv));
      tableColDef.Add(new TableColumnDefinition("UnityCheckMessage", rm.GetString(("Value"), cultureInfo), speConv));
      tableColDef.Add(new TableColumnDefinition("CheckStatus", rm.GetString(("CheckStatus"), cultureInfo)));

      return tableColDef;
    }


    #region explanation

    /// <summary>
    /// Prints out the table deformation of the plate within within.
    /// </summary>
    /// <param name="sb"></param>
    /// <param name="model"></param>
    public static void AddResTableDeformationPlate(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
    {
      // An empty deformation list writes nothing, not even the header.
      IList<PlateCheckLocalDeformation> locData = model.PlateDeformationResults;
      if (locData.Count > 0)
      {
        var rm = Properties.Resources.ResourceManager;
        string chbName = "ResTable_PlateDef_" + Guid.NewGuid();
        string itemName = rm.GetString("LocDeformation", model.RequiredCulture);
        sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemName, chbName, false, false, model.RequiredCulture));

        var simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(locData, GetPlateDeformationResultsTableColDef(model.RequiredCulture))
        {
          UseAlternatingRowBackground = false
        }, model.RequiredCulture).ToHtmlString();
        sb.Append(simpleTableHtml);  // pest table
        // The inline legend appears only when explanations are on and ExplanationTableType is 0;
        // it defines d0, δ and δlim, the symbols heading the deformation table's columns.
        if (model.Setup.Explanation && model.Setup.ExplanationTableType == 0)
        {
          string chNameB = "ChapterHeader" + Guid.NewGuid();
          sb.Append(ProtocolHelpers.WriteChapterHeader(4, rm.GetString("Explanation", model.RequiredCulture), chNameB, false, false, model.RequiredCulture));

          sb.AppendLine("<table class=\"nogrid\">");
          // Each AppendTableLine call adds one legend row that pairs a symbol, here built with a
          // subscript, with its localized description.
          ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("d", "0"), rm.GetString("CssSize", model.RequiredCulture));
          ConnReportHelper.AppendTableLine(sb, "\u03B4", rm.GetString("Sdef", model.RequiredCulture));
          ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("\u03B4", "lim"), rm.GetString("AllDef", model.RequiredCulture));
          sb.AppendLine(@"</table>");
        }
      }
    }

    /// <summary>
    /// Prints out the table of results of the plate within within.
    /// </summary>
    /// <param name="sb"></param>
    /// <param name="model"></param>
    public static void AddResTablePlate(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
    {
      // Writes the plate results table, an optional per-material design data table and the legend;
      // the column sets and legend lines branch on the design code and on whether the analysis is
      // seismic.
      IList<PlateCheckResData> allResults = model.PlateResults;

      if (allResults.Count > 0)
      {
        // Collects one row per distinct material for the design data table; each tuple pairs a
        // representative plate result with 0.05, which is shown in that table's ε lim column
        // through Item2.
        List<Tuple<PlateCheckResData, double>> materialRows = new List<Tuple<PlateCheckResData, double>>();
        foreach (var row in allResults)
        {
          // A row is added when no stored row has the same material name and an |Fy| within 0.001
          // of it; e.g. two plates named M1 with Fy 355 and 355.0005 share one entry, while Fy 355
          // under the name M2 gets its own. Both branches add the same tuple, and entries follow
          // first appearance.
          if (materialRows.Count == 0)
          {
            materialRows.Add(new Tuple<PlateCheckResData, double>(row, 0.05));
          }
          else if (!materialRows.Any(x => Math.Abs(Math.Abs(x.Item1.MaterialFy) - Math.Abs(row.MaterialFy)) < 0.001 && x.Item1.MaterialName == row.MaterialName))
          {
            materialRows.Add(new Tuple<PlateCheckResData, double>(row, 0.05));
          }
        }

        var rm = Properties.Resources.ResourceManager;
        string chbName = "ResTable_Plate_" + Guid.NewGuid();
        string itemName = rm.GetString("Plates", model.RequiredCulture);
        sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemName, chbName, false, false, model.RequiredCulture));

        // materialRows.Count is passed on so the plate table adds a material column only when more
        // than one distinct material occurs, or always for Five_TS.
        var simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(allResults,
          GetPlateResultsTableColDef(model, materialRows.Count))
        {
          UseAlternatingRowBackground = false
        }, model.RequiredCulture).ToHtmlString();

        sb.Append(simpleTableHtml);  // pest table

        #region design data table


        // The design data table is skipped for Seismic_CNS, Five_TS and Seismic_BSD; chbName and
        // itemName are reused for its level-4 header.
        if (model.GetCodeType() != CodeType.Seismic_CNS && model.GetCodeType() != CodeType.Five_TS && model.GetCodeType() != CodeType.Seismic_BSD)
        {
          chbName = "ResTable_Plate2_" + Guid.NewGuid();
          itemName = rm.GetString("DesignData", model.RequiredCulture);
          sb.Append(ProtocolHelpers.WriteChapterHeader(4, itemName, chbName, false, false, model.RequiredCulture));

          // Rows here are the Tuple<PlateCheckResData, double> entries, hence the Item1. and Item2
          // column paths in GetPlateDesignDataTableColDef.
          simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(materialRows, GetPlateDesignDataTableColDef(model.RequiredCulture, model))
          {
            UseAlternatingRowBackground = false
          }, model.RequiredCulture).ToHtmlString();
          sb.Append(simpleTableHtml);  // pest table
        }
        #endregion

        if (model.Setup.Explanation)
        {
          if (model.Setup.ExplanationTableType == 0)
          {
            string chNameB = "ChapterHeader" + Guid.NewGuid();
            sb.Append(ProtocolHelpers.WriteChapterHeader(4, rm.GetString("Explanation", model.RequiredCulture), chNameB, false, false, model.RequiredCulture));


            sb.AppendLine("<table class=\"nogrid\">");

            // The overstrength factor line appears only for seismic analysis under codes other
            // than Seismic_CNS and Five_TS.
            if (!model.GetCodeType().Equals(CodeType.Seismic_CNS)) 
            {
              
              if (!model.GetCodeType().Equals(CodeType.Five_TS))
              {
                // SEISMIC //  SEISMIC 
                if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.SEISMIC) // SEISMIC
                {
                  // StringSeismicOV supplies the symbol, so the legend matches the header of the
                  // design data column it explains.
                  ConnReportHelper.AppendTableLine(sb, StringSeismicOV(model.GetCodeType()), rm.GetString("DissMatOverstrengthFactor", model.RequiredCulture));
                }
                
               }
            }
            // Seismic_TRW describes εPl with the MaxStrain text; every other code uses
            // MaxStrainPlastic.
            if (model.GetCodeType().Equals(CodeType.Seismic_TRW))
            {
              ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("ε", "Pl"), rm.GetString("MaxStrain", model.RequiredCulture));
            }
            else
            {
              ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("ε", "Pl"), rm.GetString("MaxStrainPlastic", model.RequiredCulture));
            }
            // The stress and strength lines follow the same split as the plate table headers: TRW,
            // CNS, BSD and Five_TS get a plain σ with their own strength symbol, and other codes
            // get σcEd, σEd and the shortcut from GetYieldStrengthShortCut.
            if (model.GetCodeType().Equals(CodeType.Seismic_TRW))
            {
             ConnReportHelper.AppendTableLine(sb, "σ", rm.GetString("MaxElementStress", model.RequiredCulture));
             // For Seismic_TRW this shortcut is R with subscript y, the same header as that code's
             // MaterialFy column.
             ConnReportHelper.AppendTableLine(sb, GetYieldStrengthShortCut(model.GetCodeType()), rm.GetString("Fy", model.RequiredCulture));
            }
            else if (model.GetCodeType().Equals(CodeType.Seismic_CNS))
            {
              ConnReportHelper.AppendTableLine(sb, "σ", rm.GetString("MaxEquivalentStress", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, "f", rm.GetString("FyDesign", model.RequiredCulture));
            }
            else if (model.GetCodeType().Equals(CodeType.Seismic_BSD))
            {
              ConnReportHelper.AppendTableLine(sb, "σ", rm.GetString("MaxEquivalentStress", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, "f", rm.GetString("FyDesign", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("σc", "Ed"), rm.GetString("ContactStress", model.RequiredCulture));
            }
            else if (model.GetCodeType().Equals(CodeType.Five_TS))
            {
              ConnReportHelper.AppendTableLine(sb, "σ", rm.GetString("MaxEquivalentStress", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("f", "yd"), rm.GetString("FyDesign", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("σc", "Ed"), rm.GetString("ContactStress", model.RequiredCulture));
            }
            else
            {
              ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("σc", "Ed"), rm.GetString("ContactStress", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("σ", "Ed"), rm.GetString("MaxStress", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, GetYieldStrengthShortCut(model.GetCodeType()), rm.GetString("Fy", model.RequiredCulture));
            }
            // No ε lim line for Seismic_CNS, Five_TS and Seismic_BSD, matching the skipped design
            // data table that holds that column.
            if (!model.GetCodeType().Equals(CodeType.Seismic_CNS) && !model.GetCodeType().Equals(CodeType.Seismic_BSD))
            {
              if (!model.GetCodeType().Equals(CodeType.Five_TS))
              {  
                ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("ε", "lim"), rm.GetString("SigmaLim", model.RequiredCulture));
              }
            }
            // The strain hardening symbol and the mark for dissipative items are listed only for
            // seismic analysis. model.Editor must implement IConnectionDataRepository, since the
            // as-cast would yield null and the DataWs access would throw.
            if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.SEISMIC) // SEISMIC
            {
              ConnReportHelper.AppendTableLine(sb, StringSeismicSH(model.GetCodeType()), rm.GetString("Diss_StrainHardeningFactor", model.RequiredCulture));
              ConnReportHelper.AppendTableLine(sb, "*", rm.GetString("DissItem", model.RequiredCulture));
            }

            sb.AppendLine(@"</table>");
          }
          // Type 1 writes no legend here; it records the symbols this table uses in the caller's
          // shared explanationTable, checking Contains before each Add so an item another section
          // has added is not repeated.
          if (model.Setup.ExplanationTableType == 1)
          {
            // SEISMIC //  SEISMIC 
            if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.SEISMIC) // SEISMIC
            {
               // The overstrength item depends on the code: γov for TRW, Φom for SHS, Ry for MEW
               // and BSW; other seismic codes add none.
               if (model.GetCodeType().Equals(CodeType.Seismic_TRW))
               {
                  if (!explanationTable.Contains(ExplanationTableItem.γov))
                  {
                    explanationTable.Add(ExplanationTableItem.γov);
                  }
               }
               else if (model.GetCodeType().Equals(CodeType.Seismic_SHS))
               {
                  if (!explanationTable.Contains(ExplanationTableItem.Φom))
                  {
                    explanationTable.Add(ExplanationTableItem.Φom);
                  }
               }
               else if (model.GetCodeType().Equals(CodeType.Seismic_MEW) || (model.GetCodeType().Equals(CodeType.Seismic_BSW)))
               {
                  if (!explanationTable.Contains(ExplanationTableItem.MatOverstrengthFactor_Ry))
                  {
                    explanationTable.Add(ExplanationTableItem.MatOverstrengthFactor_Ry);
                  }
               }
            }
            // εPl is recorded for every code because the plate table always has the MaxStrain
            // column.
            if (!explanationTable.Contains(ExplanationTableItem.EpsPl))
            {
              explanationTable.Add(ExplanationTableItem.EpsPl);
            }
            // For TRW and BSD, SigmaPlate is added while the generic Sigma item is absent; once
            // another section has added Sigma, SigmaEd is added instead if it is missing.
            if (model.GetCodeType().Equals(CodeType.Seismic_TRW) || (model.GetCodeType().Equals(CodeType.Seismic_BSD)))
            {
              if (!explanationTable.Contains(ExplanationTableItem.Sigma))
              {
                if (!explanationTable.Contains(ExplanationTableItem.SigmaPlate))
                  explanationTable.Add(ExplanationTableItem.SigmaPlate);
              }
              else if (!explanationTable.Contains(ExplanationTableItem.SigmaEd))
              {
                explanationTable.Add(ExplanationTableItem.SigmaEd);
              }
            }
            // Exactly one strength item is considered: Ry for TRW, FyDesign for CNS, Five_TS and
            // BSD, and Fy for all other codes.
            if (model.GetCodeType().Equals(CodeType.Seismic_TRW))
            {
              if (!explanationTable.Contains(ExplanationTableItem.Ry))
              {
                explanationTable.Add(ExplanationTableItem.Ry);
              }
            }
            else if (model.GetCodeType().Equals(CodeType.Seismic_CNS) || model.GetCodeType().Equals(CodeType.Five_TS) || model.GetCodeType().Equals(CodeType.Seismic_BSD)) 
            {
              if (!explanationTable.Contains(ExplanationTableItem.FyDesign))
              {
                explanationTable.Add(ExplanationTableItem.FyDesign);
              }
            }
            else if (!explanationTable.Contains(ExplanationTableItem.Fy))
            {
              explanationTable.Add(ExplanationTableItem.Fy);
            }

            // SigmaLim is skipped for the same three codes for which the design data table, which
            // holds the ε lim column, is not written.
            if (!explanationTable.Contains(ExplanationTableItem.SigmaLim) && model.GetCodeType() != CodeType.Seismic_CNS && model.GetCodeType() != CodeType.Five_TS && model.GetCodeType() != CodeType.Seismic_BSD)
            {
              explanationTable.Add(ExplanationTableItem.SigmaLim);
            }

            // SEISMIC //  SEISMIC 
            if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == 
              ConnectionHeaderData.AnalysisCheckType.SEISMIC) 
            {
              if (!explanationTable.Contains(ExplanationTableItem.Gammash))
              {
                explanationTable.Add(ExplanationTableItem.Gammash);
              }
              if (!explanationTable.Contains(ExplanationTableItem.DissItem))
              {
                explanationTable.Add(ExplanationTableItem.DissItem);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds the columns of the per-material design data table: the material name, then for
    /// seismic analysis the overstrength factor before Fy and the strain hardening factor after it,
    /// then Item2 under ε lim. Example: a seismic TRW report gets Material, γov, Ry, γsh and εlim.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetPlateDesignDataTableColDef(System.Globalization.CultureInfo cultureInfo, ConnItemReportModel model)
    {
      var rm = Properties.Resources.ResourceManager;
      var stress_conv = new StressConverter();
      var strain_conv = new StrainConverter();
      var speConv = new SpecialCharactersConverter();
      var plConv = new PLConverter();
      var checkStatusConv = new SyneLin.WsBase.Converters.CheckStatusConverter();
      var statusCheckValueConv = new CheckValueConverter();
      var statusCheckConv = new CoeffConverter();

      IList<TableColumnDefinition> materialDataDef = new List<TableColumnDefinition>();
      materialDataDef.Add(new TableColumnDefinition("Item1.MaterialName", rm.GetString("MaterialCaption", cultureInfo), speConv));
      // seismic
      if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.SEISMIC)
      {
        string shortCut = StringSeismicOV(model.GetCodeType());
        // Gammaov is read from the tuple's PlateCheckResData and formatted as a coefficient.
        materialDataDef.Add(new TableColumnDefinition("Item1.Gammaov", shortCut, statusCheckConv));
      }

      materialDataDef.Add(new TableColumnDefinition(("Item1.MaterialFy"), (GetYieldStrengthShortCut(model.GetCodeType())), stress_conv));

      //seismic//
      if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.SEISMIC)
      {
        string shortCut = StringSeismicSH(model.GetCodeType());
        materialDataDef.Add(new TableColumnDefinition("Item1.Gammash", shortCut, statusCheckConv));
      }
      // Item2 is the 0.05 stored with each material row in AddResTablePlate.
      materialDataDef.Add(new TableColumnDefinition("Item2", ProtocolHelpers.WriteSubscriptValue("ε", "lim"), statusCheckValueConv));

      return materialDataDef;
    }

    /// <summary>
    /// Gives the yield strength header symbol: F with subscript y for Seismic_BSW, R with subscript
    /// y for Seismic_TRW, and f with subscript y for every other code.
    /// </summary>
    private static string GetYieldStrengthShortCut(CodeType code)
    {
      switch (code)
      {
        case CodeType.Seismic_BSW:
          return PrideZa.ReportTools.ProtocolHelpers.WriteSubscriptValue("F", "y");
        case CodeType.Seismic_TRW:
          return PrideZa.ReportTools.ProtocolHelpers.WriteSubscriptValue("R", "y");
        default:
          return PrideZa.ReportTools.ProtocolHelpers.WriteSubscriptValue("f", "y");
      }
    }

    /// <summary>
    /// Gives the overstrength factor symbol per code: MEW and BSW map to Ry, SHS to Φom, and TRW
    /// and every unlisted code to γov. Both the legend and the design data header use it, so they
    /// stay identical.
    /// </summary>
    private static string StringSeismicOV(CodeType currentCode)
    {
      switch(currentCode)
      {
        case CodeType.Seismic_MEW:
          return "Ry";
        case CodeType.Seismic_BSW:
          return "Ry";
        case CodeType.Seismic_SHS:
          return "Φom";
        case CodeType.Seismic_TRW:
          return "γov";
        default:
          return "γov";
      }
    }

    /// <summary>
    /// Gives the strain hardening factor symbol per code: Cpr for MEW, Cpf for BSW, Φos for SHS,
    /// and γsh for TRW and every unlisted code.
    /// </summary>
    private static string StringSeismicSH(CodeType currentCode)
    {
      switch (currentCode)
      {
        case CodeType.Seismic_MEW:
          return "Cpr";
        case CodeType.Seismic_BSW:
          return "Cpf";
        case CodeType.Seismic_SHS:
          return "Φos";
        case CodeType.Seismic_TRW:
          return "γsh";
        default:
          return "γsh";
      }
    }

    /// <summary>
    /// Plate result columns change with code and analysis type. Example, outside a limit check: a
    /// non-seismic Five_TS report gets Name, Material, fyd, Thickness, Loads, σ, εPl, σcEd and
    /// CheckStatus, while a single-material report under an unlisted code gets Name, fy, Thickness,
    /// Loads, σEd, εPl, σcEd and CheckStatus.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetPlateResultsTableColDef(ConnItemReportModel model, int materialCount)
    {
      var rm = Properties.Resources.ResourceManager;
      var stress_conv = new StressConverter();
      var strain_conv = new StrainConverter();
      var plConv = new PLConverter();
      var th_conv = new ThicknessUnitConverter();
      var checkStatusConv = new SyneLin.WsBase.Converters.CheckStatusConverter();
      var speConv = new SpecialCharactersConverter();

      IList<TableColumnDefinition> tableColDef = new List<TableColumnDefinition>();

      var statusCheckValueConv = new CheckValueConverter();
      var statusCheckConv = new CoeffConverter();

      var cultureInfo = model.RequiredCulture;
      tableColDef.Add(new TableColumnDefinition("Name", rm.GetString("Name", cultureInfo), speConv));

      // materialCount is the number of distinct materials counted in AddResTablePlate, so a report
      // with one material omits the material column except under Five_TS.
      if (materialCount > 1 || model.GetCodeType() == CodeType.Five_TS)
        tableColDef.Add(new TableColumnDefinition("MaterialName", rm.GetString("MaterialCaption", cultureInfo), speConv));

      // seismic //  seismic 

      if (model.GetCodeType() == CodeType.Seismic_TRW)
      {
        tableColDef.Add(new TableColumnDefinition(("MaterialFy"), (GetYieldStrengthShortCut(model.GetCodeType())), stress_conv));
      }
      else if (model.GetCodeType() == CodeType.Seismic_CNS)
      {
       // For CNS and Five_TS, seismic analysis shows MaterialFyGammaOv together with γsh, and
       // non-seismic analysis shows a single strength column; this branch also requires
       // model.Editor to implement IConnectionDataRepository.
       if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.SEISMIC)
       {          
         tableColDef.Add(new TableColumnDefinition(("MaterialFyGammaOv"), "f", stress_conv));
         tableColDef.Add(new TableColumnDefinition(("Gammash"), ProtocolHelpers.WriteSubscriptValue("γ", "sh"), statusCheckConv));
       }
       else
       {
         tableColDef.Add(new TableColumnDefinition(("MaterialFy"), "f", stress_conv));
       }
       
      }
      else if (model.GetCodeType() == CodeType.Five_TS)
      {
        if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.SEISMIC)
        {
          tableColDef.Add(new TableColumnDefinition(("MaterialFyGammaOv"), ProtocolHelpers.WriteSubscriptValue("f", "yd"), stress_conv));
          tableColDef.Add(new TableColumnDefinition(("Gammash"), ProtocolHelpers.WriteSubscriptValue("γ", "sh"), statusCheckConv));
        }
        else
        {
          tableColDef.Add(new TableColumnDefinition(("MaterialDesignFy"), ProtocolHelpers.WriteSubscriptValue("f", "yd"), stress_conv));
        }

      }
      else if (model.GetCodeType() == CodeType.Seismic_BSD)
      {
        tableColDef.Add(new TableColumnDefinition(("MaterialFy"), "f", stress_conv));
      }
      else
      {
        tableColDef.Add(new TableColumnDefinition(("MaterialFy"), (GetYieldStrengthShortCut(model.GetCodeType())), stress_conv));
      }

      tableColDef.Add(new TableColumnDefinition(("Thickness"), rm.GetString("ThicknessCaption", cultureInfo), th_conv));
      tableColDef.Add(new TableColumnDefinition(("LoadCase"), rm.GetString("Loads", cultureInfo), speConv));

      // The plain σ header for TRW, CNS, Five_TS and BSD and σEd for all other codes match the
      // stress legend lines written in AddResTablePlate.
      if (!(model.GetCodeType().Equals(CodeType.Seismic_TRW) || model.GetCodeType().Equals(CodeType.Seismic_CNS) ||
        model.GetCodeType().Equals(CodeType.Five_TS) || model.GetCodeType().Equals(CodeType.Seismic_BSD)  ))
      {
        tableColDef.Add(new TableColumnDefinition(("MaxStress"), ProtocolHelpers.WriteSubscriptValue("σ", "Ed"), stress_conv));
      }
      else
      {
        tableColDef.Add(new TableColumnDefinition(("MaxStress"), ("\u03C3"), stress_conv));
      }
      // seismic //  seismic 

      tableColDef.Add(new TableColumnDefinition(("MaxStrain"), ProtocolHelpers.WriteSubscriptValue("ε", "Pl"), statusCheckValueConv));

      tableColDef.Add(new TableColumnDefinition(("ContactStress"), ProtocolHelpers.WriteSubscriptValue("σc", "Ed"), stress_conv));

      // LIMIT CHECK // LIMIT CHECK 
      if (model.Editor is IConnectionDataRepository && (model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.LIMIT_CHECK)
      {
        // This column appears only for limit-check analysis; the is-check above means an editor
        // without IConnectionDataRepository simply omits it, and the boolean LimitCheckStatus is
        // shown through an OK/warning string converter.
        tableColDef.Add(new TableColumnDefinition(("LimitCheckStatus"), rm.GetString("ElasticCaption", cultureInfo), new GALVENO.UI.Common.Converters.BooleanToOkWarningStringConverter()));
      }
      tableColDef.Add(new TableColumnDefinition(("CheckStatus"), rm.GetString("CheckStatus", cultureInfo), checkStatusConv));

      return tableColDef;
    }

    /// <summary>
    /// Deformation columns are the plate name, d0 (Csize), load case, δ, δlim, the δ/d0 ratio and
    /// status, with plain-text headers naming the symbols of the inline deformation legend.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetPlateDeformationResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
    {
      var rm = Properties.Resources.ResourceManager;
      var statusCheckValueConv = new CheckValueConverter();
      var plConv = new PLConverter();
      var th_conv = new ThicknessUnitConverter();
      var checkStatusConv = new SyneLin.WsBase.Converters.CheckStatusConverter();
      var speConv = new SpecialCharactersConverter();
      var tableColDef = new List<TableColumnDefinition>();

      tableColDef.Add(new TableColumnDefinition("Name", rm.GetString("Name", cultureInfo), speConv));
      tableColDef.Add(new TableColumnDefinition("Csize", "d0", plConv));
      tableColDef.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), speConv));
      tableColDef.Add(new TableColumnDefinition(("MaxDeformation"), "δ", plConv));
      tableColDef.Add(new TableColumnDefinition(("LimitDeformation"), "δ lim", plConv));
      tableColDef.Add(new TableColumnDefinition(("MaxDeformationRatio"), "δ/d0", statusCheckValueConv));
      tableColDef.Add(new TableColumnDefinition(("CheckStatus"), rm.GetString("CheckStatus", cultureInfo), checkStatusConv));

      return tableColDef;
    }

    #endregion

    /// <summary>
    /// Prints out the buckling. 
    /// </summary>
    /// <param name="sb"></param>
    /// <param name="model"></param>
    public static void AddResTableBuckling(StringBuilder sb, ConnItemReportModel model)
    {
      // normal linear analysis only
      if (((object)model.Editor as IConnectionDataRepository).DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.LINEAR_ANALYSIS) 
      {
        // bucklings
        IList<BucklingCheckData> bucklings;
        // Buckling is reported only for linear analysis. Within it, the header is always written,
        // and an empty list is replaced by a bold BucklingNotCalculated notice.
        bucklings = model.Bucklings;

        var rm = Properties.Resources.ResourceManager;
        string chbName = "ResTable_Buckling_" + Guid.NewGuid();
        string itemName = rm.GetString("Buckling", model.RequiredCulture);
        sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemName, chbName, false, false, model.RequiredCulture));

        if (bucklings.Any())
        {
          // This table does not set UseAlternatingRowBackground, so it keeps the table helper's
          // default, unlike the other sections.
          var simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(bucklings
            , GetBucklingResultsTableColDef(model.RequiredCulture)), model.RequiredCulture).ToHtmlString();
          sb.Append(simpleTableHtml);  // pest table
        }
        else
          sb.AppendLine(string.Format("<div><strong>{0}</strong></div>", rm.GetString("BucklingNotCalculated", model.RequiredCulture)));
      }
    }

    /// <summary>
    /// These path strings name BucklingCheckData properties, so renaming a property means updating
    /// the matching string here; ShapeInx is given no converter.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetBucklingResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
    {
      var rm = Properties.Resources.ResourceManager;
      var bf_conv = new StraightConverter();
      var speConv = new SpecialCharactersConverter();
      var statusCheckConv = new CoeffConverter();


      var tableColDef = new List<TableColumnDefinition>();
      tableColDef.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), speConv));
      tableColDef.Add(new TableColumnDefinition("ShapeInx", rm.GetString("ShapeCaption", cultureInfo)));
      tableColDef.Add(new TableColumnDefinition("BuckligLoadCoefficient", rm.GetString("Factor", cultureInfo), statusCheckConv));


      return tableColDef;
    }

    /// <summary>
    /// Prints out the stiffness bending.
    /// </summary>
    /// <param name="sb"></param>
    /// <param name="model"></param>
    public static void AddResTableStiffness(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
    {
      // all stiffness
      var stiffness = model.StiffnesessBending;

      // Both stiffness tables and the diagrams are skipped when there are no bending stiffness
      // rows.
      if (stiffness.Any())
      {       
        var rm = Properties.Resources.ResourceManager;
        string chbName = "ResTable_StiffnessBending_" + Guid.NewGuid();
        string itemName = rm.GetString("StiffnesBending", model.RequiredCulture);
        sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemName, chbName, false, false, model.RequiredCulture));

        var simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(stiffness, GetStiffnessBendingResultsTableColDef(model.RequiredCulture))
        {
          UseAlternatingRowBackground = false
        }, model.RequiredCulture).ToHtmlString();
        sb.Append(simpleTableHtml);  // pest table

        // The same rows are written a second time with secant columns (M, Sjs, Φ) under their own
        // GUID anchor; the diagram files below still take the first table's chbName as prefix.
        string chbNameSecant = "ResTable_SecantStiffnessBending_" + Guid.NewGuid();
        string itemNameSecant = rm.GetString("Sjs", model.RequiredCulture);
        sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemNameSecant, chbNameSecant, false, false, model.RequiredCulture));
        simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(stiffness, GetSecantStiffnessBendingResultsTableColDef(model.RequiredCulture))
        {
          UseAlternatingRowBackground = false
        }, model.RequiredCulture).ToHtmlString();
        sb.Append(simpleTableHtml);  // pest table

        #region Explanation
        if (model.Setup.Explanation)
        {
          // The inline legend covers the symbols of both stiffness tables; type 1 instead records
          // the matching seven items in explanationTable.
          if (model.Setup.ExplanationTableType == 0)
          {
            string chNameB = "ChapterHeader" + Guid.NewGuid();
            sb.Append(ProtocolHelpers.WriteChapterHeader(4, rm.GetString("Explanation", model.RequiredCulture), chNameB, false, false, model.RequiredCulture));


            sb.AppendLine("<table class=\"nogrid\">");
            ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("M", "j,Rd"), rm.GetString("MjRd", model.RequiredCulture));

            ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("S", "j,ini"), rm.GetString("Sjini", model.RequiredCulture));
            ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("S", "j,s"), rm.GetString("Sjs", model.RequiredCulture));
            ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("\u03A6", ""), rm.GetString("Rotdef", model.RequiredCulture));
            ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("\u03A6c",""), rm.GetString("Fic", model.RequiredCulture));
            ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("S", "j,R"), rm.GetString("Sjr", model.RequiredCulture));
            ConnReportHelper.AppendTableLine(sb, ProtocolHelpers.WriteSubscriptValue("S", "j,P"), rm.GetString("Sjp", model.RequiredCulture));
            sb.AppendLine(@"</table>");
          }
          else if (model.Setup.ExplanationTableType == 1)
          {
            // A null list skips the recording; otherwise each of the seven items is added once,
            // whatever other sections have already put there.
            if (explanationTable != null)
            {
              if (!explanationTable.Contains(ExplanationTableItem.Mjrd))
              {
                explanationTable.Add(ExplanationTableItem.Mjrd);
              }
              if (!explanationTable.Contains(ExplanationTableItem.Sjini))
              {
                explanationTable.Add(ExplanationTableItem.Sjini);
              }
              if (!explanationTable.Contains(ExplanationTableItem.Sjs))
              {
                explanationTable.Add(ExplanationTableItem.Sjs);
              }
              if (!explanationTable.Contains(ExplanationTableItem.Fi))
              {
                explanationTable.Add(ExplanationTableItem.Fi);
              }
              if (!explanationTable.Contains(ExplanationTableItem.Sjr))
              {
                explanationTable.Add(ExplanationTableItem.Sjr);
              }
              if (!explanationTable.Contains(ExplanationTableItem.Sjp))
              {
                explanationTable.Add(ExplanationTableItem.Sjp);
              }
              if (!explanationTable.Contains(ExplanationTableItem.Fic))
              {
                explanationTable.Add(ExplanationTableItem.Fic);
              }
            }
          }
        }
        #endregion

        // output stiffness diagrams
        int fileCnt = 1;
        // Diagrams follow the same naming and dispatcher pattern as the total capacity section,
        // with one PNG per bending stiffness row.
        foreach (var StiffnesessChekData in model.StiffnesessBending)
        {
          var stiffData = StiffnesessChekData;
          var fn = Path.Combine(model.OutputDir, chbName + (fileCnt).ToString() + ".png");
          Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(delegate
            {
              var viewport = new SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter();

              SyneLin.Controls.CartesianChart.Model.CartesianChartModel model_chart = null;

              // My and Mz both use CreateMomentStiffnessDiagram and differ only in the label; any
              // other component leaves model_chart null, so no PNG is drawn and itemName keeps its
              // previous value.
              switch (stiffData.ComponentId)
              {
                case StiffnessChekData.LoadComponent.My:
                  // itemName is the outer variable captured by the delegate; because Invoke is
                  // synchronous, the new label is set before the caption below reads it.
                  itemName = "My - ϕy";
                  model_chart = StiffnessChartModelFactory.CreateMomentStiffnessDiagram("", stiffData);
                  break;
                case StiffnessChekData.LoadComponent.Mz:
                  itemName = "Mz - ϕz";
                  model_chart = StiffnessChartModelFactory.CreateMomentStiffnessDiagram("", stiffData);
                  break;
              }

              if (model_chart != null)
              {
                viewport.CreateChart(model_chart);
                SyneLin.Controls.Tools.DrawControlIntoPNGCommand.Execute(
                  new SyneLin.Controls.Tools.DrawControlIntoPNGCommandArg
                  {
                    FileName = fn,
                    Control = viewport.GetViewport(),
                    Height = 400,
                    Width = 600
                  });
              }
            }));
          sb.Append(string.Format(@"<img src=""{0}"" alt="""" />
", Path.GetFileName(fn)));
          // The caption fills the StiffnessDiagram format with the component label, e.g. "My -
          // ϕy", followed by ", " and the row's load case.
          sb.AppendFormat("<br /><span>{0}</span> <br/>", string.Format(Properties.Resources.StiffnessDiagram, itemName) 
            + ", " + StiffnesessChekData.LoadCase);
          fileCnt++;
        }
      }
    }

    /// <summary>
    /// Builds the initial bending stiffness columns: name, component, load case, Mj,Rd, Sj,ini, Φc,
    /// L, the rigid and pinned limits Sj,R and Sj,P, and the classification.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetStiffnessBendingResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
    {
      var rm = Properties.Resources.ResourceManager;
      var bm_conv = new BendMomentConverter();
      var rotConv = new RotationConverter();
      var stifFG_conv = new STIF_FG_AngleConverter();
      var speConv = new SpecialCharactersConverter();

      List<TableColumnDefinition> stiffMYZ = new List<TableColumnDefinition>();
      var gl_conv = new GLConverter();
        stiffMYZ.Add(new TableColumnDefinition("Name", rm.GetString("Name", cultureInfo), speConv));
        stiffMYZ.Add(new TableColumnDefinition("Component", rm.GetString("ComponentShort", cultureInfo), speConv));
        stiffMYZ.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), speConv));
        stiffMYZ.Add(new TableColumnDefinition("NMjrd", "Mj,Rd", bm_conv));
        stiffMYZ.Add(new TableColumnDefinition("Sjini", "Sj,ini", stifFG_conv));
        stiffMYZ.Add(new TableColumnDefinition("RyzCapacity", "Φc", rotConv));
        stiffMYZ.Add(new TableColumnDefinition("TheoreticalLength", "L", gl_conv)); 
        stiffMYZ.Add(new TableColumnDefinition("KyzLimitRigid", "Sj,R", stifFG_conv));
        stiffMYZ.Add(new TableColumnDefinition("KyzLimitPinned", "Sj,P", stifFG_conv));
        stiffMYZ.Add(new TableColumnDefinition("KyzClassification", rm.GetString("ClassificationShort", cultureInfo), speConv));
        return stiffMYZ;
    }


    /// <summary>
    /// Builds the secant stiffness columns, which read the Myz, Kyz and Ryz values of the same rows
    /// under the headers M, Sjs and Φ.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetSecantStiffnessBendingResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
    {
      var rm = Properties.Resources.ResourceManager;
      var bm_conv = new BendMomentConverter();
      var rotConv = new RotationConverter();
      var stifFG_conv = new STIF_FG_AngleConverter();
      var speConv = new SpecialCharactersConverter();

      List<TableColumnDefinition> stiffMYZ = new List<TableColumnDefinition>();
      var gl_conv = new GLConverter();
      stiffMYZ.Add(new TableColumnDefinition("Name", rm.GetString("Name", cultureInfo), speConv));
      stiffMYZ.Add(new TableColumnDefinition("Component", rm.GetString("ComponentShort", cultureInfo), speConv));
      stiffMYZ.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), speConv));
      stiffMYZ.Add(new TableColumnDefinition("Myz", "M", bm_conv));
      stiffMYZ.Add(new TableColumnDefinition("Kyz", "Sjs", stifFG_conv));
      stiffMYZ.Add(new TableColumnDefinition("Ryz", "Φ", rotConv));
      return stiffMYZ;
    }

    /// <summary>
    /// Prints out the table of axial stiffness.
    /// </summary>
    /// <param name="sb"></param>
    /// <param name="model"></param>
    public static void AddResTableStiffnessAxial(StringBuilder sb, ConnItemReportModel model)
    {
      // norm. forces
      var stiffness = model.StiffnesessAxial;

      // The axial table and diagrams are skipped when there are no axial stiffness rows.
      if (stiffness.Any())
      {
        var rm = Properties.Resources.ResourceManager;
        string chbName = "ResTable_StiffnessAxial_" + Guid.NewGuid();
        string itemName = rm.GetString("StiffnessAxial", model.RequiredCulture);
        sb.Append(ProtocolHelpers.WriteChapterHeader(3, itemName, chbName, false, false, model.RequiredCulture));

        var simpleTableHtml = ProtocolHelpers.WriteSimpleTable(new SimpleTable(stiffness, GetStiffnessAxialResultsTableColDef(model.RequiredCulture))
        {
          UseAlternatingRowBackground = false
        }, model.RequiredCulture).ToHtmlString();
        sb.Append(simpleTableHtml);  // pest table

        // output diagrams
        int fileCnt = 1;
        foreach (var StiffnesessChekData in model.StiffnesessAxial)
        {
          var stiffData = StiffnesessChekData;
          var fn = Path.Combine(model.OutputDir, chbName + (fileCnt).ToString() + ".png");
          Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(delegate
            {
              var viewport = new SyneLin.Controls.CartesianChart.PresentationStrategy.RadChartViewPresenter();
              SyneLin.Controls.CartesianChart.Model.CartesianChartModel model_chart = null;

              // Only the Nx component gets a chart, labelled "N - δ"; the label is also passed as
              // the chart title, and other components produce no PNG and keep the previous
              // itemName.
              if (stiffData.ComponentId == StiffnessChekData.LoadComponent.Nx)
              {
                itemName = "N - δ";
                model_chart = StiffnessChartModelFactory.CreateNormalForceStiffnessDiagram(itemName, stiffData);
              }

              if (model_chart != null)
              {
                viewport.CreateChart(model_chart);
                SyneLin.Controls.Tools.DrawControlIntoPNGCommand.Execute(
                  new SyneLin.Controls.Tools.DrawControlIntoPNGCommandArg
                  {
                    FileName = fn,
                    Control = viewport.GetViewport(),
                    Height = 400,
                    Width = 600
                  });
              }
            }));
          sb.Append(string.Format(@"<img src=""{0}"" alt="""" />
", Path.GetFileName(fn)));
          sb.AppendFormat("<br /><span>{0}</span> <br/>", string.Format(Properties.Resources.StiffnessDiagram, itemName) 
            + ", " + StiffnesessChekData.LoadCase);
          fileCnt++;
        }
      }
    }


    /// <summary>
    /// Builds the axial stiffness columns: name, component, load case, N and Nj,Rd (both with the
    /// force converter), dx and St.
    /// </summary>
    private static IEnumerable<TableColumnDefinition> GetStiffnessAxialResultsTableColDef(System.Globalization.CultureInfo cultureInfo)
    {
      var rm = Properties.Resources.ResourceManager;
      var bf_conv = new ForceConverter();
      var plConv = new PLConverter();
      var stifFG_conv = new STIF_F_GConverter();
      var speConv = new SpecialCharactersConverter();
      List<TableColumnDefinition> stiffN = new List<TableColumnDefinition>();

      stiffN.Add(new TableColumnDefinition("Name", rm.GetString("Name", cultureInfo), speConv));
      stiffN.Add(new TableColumnDefinition("Component", rm.GetString("Component", cultureInfo), speConv));
      stiffN.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), speConv));
      stiffN.Add(new TableColumnDefinition("Nx", "N", bf_conv));
      stiffN.Add(new TableColumnDefinition("NMjrd", "Nj,Rd", bf_conv));
      stiffN.Add(new TableColumnDefinition("Dx", "dx", plConv));
      stiffN.Add(new TableColumnDefinition("Kx", "St", stifFG_conv));
      return stiffN;
    }
   
    #endregion methods
  }
}

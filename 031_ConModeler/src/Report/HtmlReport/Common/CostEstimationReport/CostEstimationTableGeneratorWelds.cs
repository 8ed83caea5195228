/*
 * Builds the weld cost table for the cost estimation report. PrepareCostResults turns the stored
 * fillet and butt weld items into one row per distinct throat thickness (fillet) or plate
 * thickness (butt), with the fillet rows first. Each row sums weight and cost and converts weight
 * into the report's mass unit. GetCostTableColumnDefinitions adds the thickness columns only for
 * weld kinds that have items. Rows fill the dimensions that do not apply to them with NaN, which
 * those columns show as a hyphen.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ConModeler.Report.HtmlReport.Common.CostEstimationReport
{
  /// <summary>
  /// Summarized result grouped by the fillet weld and butt weld information for CostEstimationReport.
  /// </summary>
  internal class CostEstimationTableGeneratorWelds : CostEstimationTableGeneratorBase
  {
    #region Private fields
    /// <summary>
    /// Both lists are used for the rows and, through their Count, to choose columns, so neither may
    /// be null.
    /// </summary>
    private IList<CostEstimationItemWeld> filletWeldCosts;

    private IList<CostEstimationItemWeld> buttWeldCosts;

    /// <summary>
    /// scc formats the name column, thc the thickness columns, and cc the weight and cost columns.
    /// </summary>
    private SpecialCharactersConverter scc = new SpecialCharactersConverter();
    private CoeffConverter cc = new CoeffConverter();
    private ThicknessUnitConverter thc = new ThicknessUnitConverter();
    #endregion

    #region Public CostEstimationTableGeneratorWelds methods & contructors
    /// <summary>
    /// Standard contructor.
    /// </summary>
    /// <param name="filletWeldCosts">Cost estimation results for fillet welds.</param>
    /// <param name="buttWeldCosts">Cost estimation results for butt welds.</param>
    /// <param name="tableTitle">Table title.</param>
    public CostEstimationTableGeneratorWelds(IList<CostEstimationItemWeld> filletWeldCosts, IList<CostEstimationItemWeld> buttWeldCosts, string tableTitle)
        : base(tableTitle)
    {
      this.filletWeldCosts = filletWeldCosts;
      this.buttWeldCosts = buttWeldCosts;
    }
    #endregion

    #region Internal CostEstimationTableGeneratorWelds methods
    /// <summary>
    /// Implementation of abstract method.
    /// </summary>
    /// <returns>Formatted data for Preview.</returns>
    internal override IEnumerable<object> PrepareCostResults()
    {
      List<CostEstimationReportItemWeld> list = new List<CostEstimationReportItemWeld>();

      // Fillet rows come first and butt rows follow. Both use CostEstimationReportItemWeld, so
      // they share one table.
      list.AddRange(GroupFilletWeldResultsByThroatThickness(this.filletWeldCosts));
      list.AddRange(GroupButtWeldResultsByPlateThickness(this.buttWeldCosts));

      return list;
    }

    /// <summary>
    /// Grouping all fillet welds by theoretical throat thickness.
    /// </summary>
    /// <param name="costEstimationItems">Cost estimation items to be grouped.</param>
    /// <returns>List of grouped items.</returns>
    private IList<CostEstimationReportItemWeld> GroupFilletWeldResultsByThroatThickness(IList<CostEstimationItemWeld> costEstimationItems)
    {

      // One group per distinct throat thickness: items at 3, 3 and 5 give two rows.
      var grouped =
          (from c in costEstimationItems
           group c by c.ThroatThickness into g
           select new { g.Key, g }).ToList();

      IList<CostEstimationReportItemWeld> list = new List<CostEstimationReportItemWeld>();

      foreach (var item in grouped)
      {
        // The name is the localized WeldType of the group's first item, and LegSize and UnitCost
        // also come from that first item. Weight is summed and multiplied by MassConversionFactor,
        // and unit cost is divided by it, so their product keeps the cost. With factor 2, weights
        // 4 and 6 give 20, and unit cost 5 gives 2.5, so 20 × 2.5 = 50 = 10 × 5. Cost is summed
        // without conversion.
        list.Add(new CostEstimationReportItemWeld()
        {
          Name = this.Resources.GetString(item.g.Where(c => c.ThroatThickness == item.Key).FirstOrDefault().WeldType.ToString(), this.reportData.CultureInfo),
          ThroatThickness = item.Key,
          LegSize = item.g.Where(c => c.ThroatThickness == item.Key).FirstOrDefault().LegSize,
          PlateThickness = double.NaN,
          TotalWeight = item.g.Where(c => c.ThroatThickness == item.Key).Sum(c => c.TotalWeight) * this.reportData.MassConversionFactor,
          UnitCost = item.g.Where(c => c.ThroatThickness == item.Key).FirstOrDefault().UnitCost / this.reportData.MassConversionFactor,
          Cost = item.g.Where(c => c.ThroatThickness == item.Key).Sum(c => c.Cost)
        });
      }

      return list;
    }

    /// <summary>
    /// Grouping all butt welds by plate thickness.
    /// </summary>
    /// <param name="costEstimationItems">Cost estimation items to be grouped.</param>
    /// <returns>List of grouped items.</returns>
    private IList<CostEstimationReportItemWeld> GroupButtWeldResultsByPlateThickness(IList<CostEstimationItemWeld> costEstimationItems)
    {
      // One group per distinct plate thickness. Throat and leg size are NaN because butt weld rows
      // do not use them.
      var grouped =
          (from c in costEstimationItems
           group c by c.PlateThickness into g
           select new { g.Key, g }).ToList();

      IList<CostEstimationReportItemWeld> list = new List<CostEstimationReportItemWeld>();

      foreach (var item in grouped)
      {
        // Uses the same first-item and mass-conversion rules as the fillet rows, with throat and
        // leg left NaN for the hyphen display.
        list.Add(new CostEstimationReportItemWeld()
        {
          Name = this.Resources.GetString(item.g.Where(c => c.PlateThickness == item.Key).FirstOrDefault().WeldType.ToString(), this.reportData.CultureInfo),
          ThroatThickness = double.NaN,
          LegSize = double.NaN,
          PlateThickness = item.Key,
          TotalWeight = item.g.Where(c => c.PlateThickness == item.Key).Sum(c => c.TotalWeight) * this.reportData.MassConversionFactor,
          UnitCost = item.g.Where(c => c.PlateThickness == item.Key).FirstOrDefault().UnitCost / this.reportData.MassConversionFactor,
          Cost = item.g.Where(c => c.PlateThickness == item.Key).Sum(c => c.Cost)
        });
      }

      return list;
    }

    /// <summary>
    /// Implementation of abstract method.
    /// </summary>
    /// <returns>TableColumnDefinitions collection.</returns>
    internal override IEnumerable<TableColumnDefinition> GetCostTableColumnDefinitions()
    {
      // A weld kind with no items hides its thickness columns. If only butt welds are present, the
      // table has no throat or leg columns.
      bool containsFilletWeld = this.filletWeldCosts.Count != 0;
      bool containsButtWeld = this.buttWeldCosts.Count != 0;

      IList<TableColumnDefinition> tableColumns = new List<TableColumnDefinition>();
      // Each column's first argument matches a CostEstimationReportItemWeld property name, so
      // renaming either side separates the column from its value.
      tableColumns.Add(new TableColumnDefinition("Name", this.Resources.GetString("WeldType", this.reportData.CultureInfo), scc));
      if(containsFilletWeld)
      {
        // NaN is shown as a hyphen, which covers butt weld rows when fillet welds are also
        // present.
        tableColumns.Add(new TableColumnDefinition("ThroatThickness", this.Resources.GetString("ThroadThickness", this.reportData.CultureInfo), thc){
          HorizontalAlignment = HorizontalAlignment.Center, ConvertValueNaN2Hyphen = true});
        tableColumns.Add(new TableColumnDefinition("LegSize", this.Resources.GetString("LegSize", this.reportData.CultureInfo), thc)
        { HorizontalAlignment = HorizontalAlignment.Center , ConvertValueNaN2Hyphen = true});
      }
      if(containsButtWeld)
      {
        // Fillet weld rows carry NaN here and therefore show a hyphen.
        tableColumns.Add(new TableColumnDefinition("PlateThickness", this.Resources.GetString("PlateThickness", this.reportData.CultureInfo), thc)
        { HorizontalAlignment = HorizontalAlignment.Center, ConvertValueNaN2Hyphen = true });
      }
      // The weight, unit cost and cost columns take their units from the report data. They pair
      // with the MassConversionFactor applied to the rows.
      tableColumns.Add(new TableColumnDefinition("TotalWeight", this.Resources.GetString("TotalWeight", this.reportData.CultureInfo), cc, this.reportData.CuhMass, null)
      {
        HorizontalAlignment = HorizontalAlignment.Center
      });
      tableColumns.Add(new TableColumnDefinition("UnitCost", this.Resources.GetString("UnitCost", this.reportData.CultureInfo), cc, this.reportData.CuhCostWeight, null)
      {
        HorizontalAlignment = HorizontalAlignment.Center
      });
      // Only the cost column has a fixed width.
      tableColumns.Add(new TableColumnDefinition("Cost", this.Resources.GetString("Cost", this.reportData.CultureInfo), cc, this.reportData.CuhCost, null)
      {
        Width = new GridLength(100),
        HorizontalAlignment = HorizontalAlignment.Center
      });

      return tableColumns;
    }
    #endregion
  }
}

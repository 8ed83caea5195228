/*
 * Looks up unit prices in the cost settings: plates by material name, bolts by grade and then
 * diameter, fillet welds by size, and butt welds by connected-part thickness. Threshold tables are
 * scanned from the largest threshold down, and the first threshold not above the value wins. When
 * nothing matches, the table's "DefaultValueHeader" item is used, and failing that, the code
 * type's factory default. For weld tables, the thresholds are parsed from item titles and written
 * back into the settings items on every lookup.
 */
using CI.ApplicationSettings.Cost;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.SettingsFactory;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
  public class UnitCostService : IUnitCostService
  {
    public UnitCostService(ICostSettings costSettings, CodeType codeType)
    {
      this.codeType = codeType;
      this.costSettings = costSettings;
    }

    private ICostSettings costSettings { get; set; }

    private CodeType codeType { get; set; }

    public double GetSteelUnitCost(IPlate plate)
    {
      foreach (CostItem steelPartsCost in this.costSettings.SteelPartsCost)
      {
        if (steelPartsCost.Title == plate.Material.Name)
          return steelPartsCost.Value;
      }
      return this.GetDefaultCostItemValue(this.costSettings.SteelPartsCost, CostItemType.Steel);
    }

    public double GetConnectorUnitCost(IConnector connector)
    {
      string boltGrade = connector.Properties.GradeName;
      // An unknown grade falls back to the set headed "DefaultValueHeader".
      CostSet costSet = this.costSettings.BoltGradesCost.Where<CostSet>(b => b.HeaderItem.Equals(boltGrade)).FirstOrDefault<CostSet>() ?? this.costSettings.BoltGradesCost.Where<CostSet>(b => b.HeaderItem.Equals("DefaultValueHeader")).FirstOrDefault<CostSet>();
      List<CostItem> list = costSet.CostItems.OrderByDescending<CostItem, double>(c => c.MetaData).ToList<CostItem>();
      double diameter = connector.Properties.Diameter;
      foreach (CostItem costItem in list)
      {
        // Items with zero MetaData are skipped. For example, thresholds 24, 16 and 12 with a
        // diameter of 20 pick the item for 16.
        if (costItem.MetaData != 0.0 && diameter >= costItem.MetaData)
          return costItem.Value;
      }
      return this.GetDefaultCostItemValue(costSet.CostItems, CostItemType.Bolt);
    }

    public double GetFilletWeldUnitCost(IWeld weld)
    {
      // The Nordic codes scale the size by √2 before the lookup. A size of 4 is compared as about
      // 5.66 and, with thresholds 10, 6 and 3, takes the item for 3.
      double weldSizeAccCodeType = this.GetWeldSizeAccordingToCodeType(weld.Size);
      this.SetWeldCostItemsMetaData(this.costSettings.FilletWeldsCost);
      foreach (CostItem costItem in this.costSettings.FilletWeldsCost.OrderByDescending<CostItem, double>(c => c.MetaData).ToList<CostItem>())
      {
        if (weldSizeAccCodeType >= costItem.MetaData)
          return costItem.Value;
      }
      return this.GetDefaultCostItemValue(this.costSettings.FilletWeldsCost, CostItemType.FilletWeld);
    }

    public double GetButtWeldUnitCost(IWeld weld)
    {
      double weldConnectedPartThickness = CostEstimationUtil.GetWeldConnectedPartThickness(weld);
      this.SetWeldCostItemsMetaData(this.costSettings.ButtWeldsCost);
      foreach (CostItem costItem in this.costSettings.ButtWeldsCost.OrderByDescending<CostItem, double>(c => c.MetaData).ToList<CostItem>())
      {
        if (weldConnectedPartThickness >= costItem.MetaData)
          return costItem.Value;
      }
      return this.GetDefaultCostItemValue(this.costSettings.ButtWeldsCost, CostItemType.ButtWeld);
    }

    private void SetWeldCostItemsMetaData(IList<CostItem> costItems)
    {
      foreach (CostItem costItem in (IEnumerable<CostItem>) costItems)
      {
        double result;
        // Commas are read as decimal points, so a title of "2,5" gives 2.5. Titles that do not
        // parse keep their existing MetaData.
        if (double.TryParse(costItem.Title.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out result))
          costItem.MetaData = result;
      }
    }

    private double GetDefaultCostItemValue(
      IList<CostItem> costItems,
      CostItemType costItemType)
    {
      CostItem costItem = costItems.Where<CostItem>(b => b.Title == "DefaultValueHeader").FirstOrDefault<CostItem>();
      // A new settings factory is built for the code type on each fallback.
      return costItem == null ? new SettingsFactoryCreator(this.codeType).CreateSettingsFactory().GetDefaultCost(costItemType) : costItem.Value;
    }

    private double GetWeldSizeAccordingToCodeType(double weldSize)
    {
      switch (this.codeType)
      {
        case CodeType.SteelFinland:
        case CodeType.SteelNorway:
        case CodeType.SteelSweden:
        case CodeType.SteelDenmark:
          return weldSize * System.Math.Sqrt(2.0);
        case CodeType.SteelEurope:
        case CodeType.NBCanada:
        default:
          return weldSize;
      }
    }
  }
}

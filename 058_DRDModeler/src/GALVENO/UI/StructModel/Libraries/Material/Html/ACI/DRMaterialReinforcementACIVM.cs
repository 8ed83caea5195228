/*
 * Wraps an ACI reinforcing steel material for an HTML material table, exposing its name, yield
 * strength, modulus, unit mass and stress-strain diagram polygon. The constructor takes the
 * material and diagram from the ULS diagram object. It also builds an extra-parameter block of two
 * strain lines, each formatted through the strain converter for the requested culture.
 * GetMaterialReinfENColDef lists the columns keyed by property names, with the extra parameters
 * shown as a separate row.
 */
using System;
using System.Web;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol;
using System.Resources;
using OptionalBehaviours = CI.Common.UnitConverters.OptionalBehaviours;
using PrideZa.Diagnostics;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.DataModel;
using HtmlLocalizationResources = PrideZa.Translation;

namespace GALVENO.UI.StructModel.Libraries.Material.Html.ACI
{
  public class DRMaterialReinforcementACIVM
  {
    private GALVENO.StructModel.Libraries.Material.American.IMatReinforcementACI mat;
    private HtmlString otherParameters;

    public DRMaterialReinforcementACIVM(SyneLin.DRDesign.MaterialDiagramReinfSteelULSACI material, System.Globalization.CultureInfo requiredCulture)
    {
      // Null when the material does not implement IMatReinforcementACI; Name, Fy, E and UnitMass
      // read through it.
      this.mat = material.Material as GALVENO.StructModel.Libraries.Material.American.IMatReinforcementACI;
      // Captured once here, so later changes to the diagram object are not picked up through this
      // reference.
      this.Diagram = material.Diagram.Diagram;

      System.Text.StringBuilder otherParametersAsHTML = new System.Text.StringBuilder();
      StrainConverter converterStrain = new StrainConverter();

      // The value 0.1 is formatted through the strain converter, and the second placeholder is the
      // strain converter's output for 1 with the "signOnly" parameter.
      string otherEnds = string.Format("<span>ε<sub>st</sub> = {0} {1},</span>", ((StraightConverter)converterStrain).Convert((double)0.1, typeof(string), null, requiredCulture),
                  ((StraightConverter)converterStrain).Convert((double)1, typeof(string), "signOnly", requiredCulture));
      otherParametersAsHTML.AppendLine(otherEnds);

      // Same formatting as the line above, differing only in the subscript.
      string otherends1 = string.Format("<span>ε<sub>sc</sub> = {0} {1},</span>", ((StraightConverter)converterStrain).Convert((double)0.1, typeof(string), null, requiredCulture),
                  ((StraightConverter)converterStrain).Convert((double)1, typeof(string), "signOnly", requiredCulture));

      otherParametersAsHTML.AppendLine(otherends1);

      // Wrapped as HtmlString so the sub and span tags render as markup.
      this.otherParameters = new HtmlString(otherParametersAsHTML.ToString());
    }

    public IPolygon2D Diagram { get; private set; }

    /// <summary>
    /// HTML-encoded because the name is plain text placed into the page.
    /// </summary>
    public string Name { get { return HttpUtility.HtmlEncode(this.mat.Name); } }

    public double Fy { get { return this.mat.Fy; } }

    public double E { get { return this.mat.E; } }

    public double UnitMass { get { return this.mat.UnitMass; } }

    public HtmlString OtherParameters { get { return otherParameters; } }

    /// <summary>
    /// Five columns; E uses the stress converter and UnitMass the unit-weight converter.
    /// OtherParameters is laid out as a row from index 2 through ColumnAsRow and ColumnAsRowBegin.
    /// Diagram has no column.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<TableColumnDefinition> GetMaterialReinfENColDef(
                              System.Globalization.CultureInfo requiredCulture)
    {
      var rm = Properties.Resources.ResourceManager;
      var rd = new ResourceDictionary();
      rd.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });
      StressConverter converter = new StressConverter(); new StrainConverter(); new CoeffConverter(); UnitWeightConverter converterUnit = new UnitWeightConverter();

      // Controlling nameof with resourcemanager
      return new TableColumnDefinition[] {
        new TableColumnDefinition("Name", rm.GetString("Name", requiredCulture)) { RowSpanCount = 2, HorizontalAlignment=System.Windows.HorizontalAlignment.Left },
        new TableColumnDefinition("Fy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("f", "y"), converter, HtmlLocalizationResources.Resources.MaterialDictionary_ExpFyk, true) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right },

        new TableColumnDefinition("E", "E",
                converter, HtmlLocalizationResources.Resources.MaterialDictionary_ExpEr, true) { HorizontalAlignment=System.Windows.HorizontalAlignment.Right },
                new TableColumnDefinition("UnitMass", rm.GetString("UnitMass", requiredCulture), converterUnit) { HorizontalAlignment=System.Windows.HorizontalAlignment.Right },
                new TableColumnDefinition("OtherParameters", rm.GetString("Other", requiredCulture)){ColumnAsRow =true, ColumnAsRowBegin=2 },
      };
    }
  }
}

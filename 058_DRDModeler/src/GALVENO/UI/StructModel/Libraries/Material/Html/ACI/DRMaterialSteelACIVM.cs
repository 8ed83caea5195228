/*
 * Wraps a steel material for an HTML material table, passing its name, modulus, Poisson ratio and
 * unit mass through from the underlying IMatSteel. GetMaterialSteelENColDef returns the column
 * definitions for that table, with headers for the requested culture.
 */
using System.Web;
using GALVENO.UI.Common.HtmlProtocol;
using System.Resources;
using OptionalBehaviours = CI.Common.UnitConverters.OptionalBehaviours;

namespace GALVENO.UI.StructModel.Libraries.Material.Html.ACI 
{
  public class DRMaterialSteelACIVM
  {
    private GALVENO.StructModel.Libraries.Material.IMatSteel mat;

    public DRMaterialSteelACIVM(SyneLin.DRDesign.MaterialDiagramSteel material, System.Globalization.CultureInfo requiredCulture)
    {
      // Null when the diagram's material does not implement IMatSteel; every material-backed
      // getter then dereferences null.
      this.mat = material.Material as GALVENO.StructModel.Libraries.Material.IMatSteel;
    }

    /// <summary>
    /// HTML-encoded because the name is plain text placed into the page.
    /// </summary>
    public string Name { get { return HttpUtility.HtmlEncode(this.mat.Name); } }

    public double Fy { get; set; }

    public double Fu { get; set; }

    public double E { get { return this.mat.E; } }

    public double Poisson { get { return this.mat.Poisson; } }

    public double UnitMass { get { return this.mat.UnitMass; } }

    /// <summary>
    /// Defines only two columns: Name spanning two rows and E formatted with the stress converter.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<TableColumnDefinition> GetMaterialSteelENColDef(
                              System.Globalization.CultureInfo requiredCulture)
    {
      var rm = Properties.Resources.ResourceManager;
      CI.Common.UnitConverters.StressConverter converterStress = new CI.Common.UnitConverters.StressConverter();
      new CI.Common.UnitConverters.CoeffConverter();
      new CI.Common.UnitConverters.UnitWeightConverter();

      // Controlling nameof with resourcemanager
      return new TableColumnDefinition[] {
        new TableColumnDefinition("Name", rm.GetString("Name", requiredCulture)) { HorizontalAlignment=System.Windows.HorizontalAlignment.Left, RowSpanCount = 2 },
        new TableColumnDefinition("E", "E",
                converterStress) { HorizontalAlignment=System.Windows.HorizontalAlignment.Right }
      };
    }
  }
}

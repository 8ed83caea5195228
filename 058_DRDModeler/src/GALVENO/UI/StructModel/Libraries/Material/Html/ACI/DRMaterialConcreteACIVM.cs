/*
 * Wraps an ACI concrete material for an HTML material table, exposing its name, strength, modulus,
 * Poisson ratio, unit mass and a block of extra parameters. The constructor reads the material
 * from the ULS diagram. Only when that material is an ACI concrete does it copy Fcc and build the
 * extra-parameter markup from the ULS diagram and the optional SLS diagram, with numbers formatted
 * for the requested culture. GetMaterialConcreteColDef supplies column definitions keyed by the
 * property names Name, Fcc and E, with headers taken from resources for the same culture.
 */
using System;
using System.Web;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol;
using System.Resources;
using OptionalBehaviours = CI.Common.UnitConverters.OptionalBehaviours;
using CI.Common.Standards;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using PrideZa.Diagnostics;
using CI.ControlLibraryWpf.Graphics;
using HtmlLocalizationResources = PrideZa.Translation;

namespace GALVENO.UI.StructModel.Libraries.Material.Html.ACI 
{
  public class DRMaterialConcreteACIVM
  {
    /// <summary>
    /// Null when the diagram's material does not implement IMatConcrete; Name, E, Poisson and
    /// UnitMass all read through it.
    /// </summary>
    private GALVENO.StructModel.Libraries.Material.IMatConcrete mat;
    /// <summary>
    /// Stays null unless the material is ACI concrete.
    /// </summary>
    private HtmlString otherParameters;

    public DRMaterialConcreteACIVM(SyneLin.DRDesign.MaterialDiagramConcreteULSACI material,
                                     SyneLin.DRDesign.MaterialDiagramConcreteSLSACI materialSLS,
                                          System.Globalization.CultureInfo requiredCulture)
    {
      this.mat = material.Material as GALVENO.StructModel.Libraries.Material.IMatConcrete;
      // Outside this branch Fcc keeps its default 0 and OtherParameters stays null.
      if (this.mat is GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI)
      {
        GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI mat_ACI = (this.mat as GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI);

        this.Fcc = mat_ACI.Fcc;

        System.Text.StringBuilder otherParametersAsHTML = new System.Text.StringBuilder();
        StrainConverter converterStrain = new StrainConverter();
        StressConverter converterStress = new StressConverter();
        CoeffConverter converterCoeff = new CoeffConverter();
        PLConverter converterPL = new PLConverter();
        var rd = new ResourceDictionary();
        rd.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });

        // The rc/rs/rt line and the three softening coefficients appear only when this check
        // passes.
        if (SyneLin.DRDesign.DRDesignTemplatesTools.AdvancedModuleAvailable())
        {
          string diagramParameters = string.Format("<span>rc: {0}, rs: {1}, rt: {2}</span><br/>",
                                                    material.DiagramParamRc, 
                                                    material.DiagramParamRs, 
                                                    material.DiagramParamRt);
          otherParametersAsHTML.AppendLine(diagramParameters);

          // Each coefficient goes through the CoeffConverter as a StraightConverter, to a string
          // in requiredCulture, so decimal separators follow that culture.
          string ULSParameters = string.Format("<span>L1: {0}, L2: {1}, L13: {2}</span><br/>", ((StraightConverter)converterCoeff).Convert(material.CoeffSoftening1, typeof(string), null, requiredCulture),
                                                    ((StraightConverter)converterCoeff).Convert(material.CoeffSoftening2, typeof(string), null, requiredCulture),
                                                    ((StraightConverter)converterCoeff).Convert(material.CoeffSoftening3, typeof(string), null, requiredCulture));
          otherParametersAsHTML.AppendLine(ULSParameters);
        }

        // Without an SLS diagram the creep line is left out and the markup can be empty.
        if (materialSLS != null)
        {
          // The creep label comes from the application's resources, and the value goes through the
          // same coefficient converter.
          string SLSParameters = string.Format("<span>{0}: {1}</span><br/>", DRDModeler.Properties.Resources.CreepCoefficient,
                  ((StraightConverter)converterCoeff).Convert(materialSLS.CreepCoefficient, typeof(string), null, requiredCulture));

          otherParametersAsHTML.AppendLine(SLSParameters);
        }

        // HtmlString keeps the span and br tags as markup, while Name is HTML-encoded because it
        // is plain text.
        this.otherParameters = new HtmlString(otherParametersAsHTML.ToString());
      }
    }

    public string Name { get { return HttpUtility.HtmlEncode(this.mat.Name); } }

    public double Fcc { get; set; }

    public HtmlString OtherParameters { get { return otherParameters; } }

    public double E { get { return this.mat.E; } }

    public double Poisson { get { return this.mat.Poisson; } }

    public double UnitMass { get { return this.mat.UnitMass; } }

    /// <summary>
    /// Returns three columns, Name, Fcc and E; the first argument of each matches a property of
    /// this class. Fcc and E share the StressConverter, and Name spans two rows.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<TableColumnDefinition> GetMaterialConcreteColDef(
                              System.Globalization.CultureInfo requiredCulture)
    {
      var rm = Properties.Resources.ResourceManager;
      var rd = new ResourceDictionary();
      rd.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });
      StressConverter converter = new StressConverter();
      new CoeffConverter();
      new UnitWeightConverter();

      // Controlling nameof with resourcemanager
      return new TableColumnDefinition[] {
        new TableColumnDefinition("Name", rm.GetString("Name", requiredCulture)) { HorizontalAlignment=System.Windows.HorizontalAlignment.Left, RowSpanCount = 2 },
        new TableColumnDefinition("Fcc", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("f", "c'"), converter, HtmlLocalizationResources.Resources.MaterialDictionary_ExpFck, true) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right },
        new TableColumnDefinition("E", "E",
                converter, HtmlLocalizationResources.Resources.MaterialDictionary_ExpEcm, true) { HorizontalAlignment=System.Windows.HorizontalAlignment.Right }
      };
    }
  }
}

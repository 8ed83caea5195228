/*
 * Builds the view model for one Eurocode 2 concrete material row in an HTML material table,
 * together with the column layout for that table. The constructor copies the strength and modulus
 * values from an EN concrete. It then composes a block of HTML spans for the diagram strains, the
 * diagram type, the optional advanced diagram parameters and the optional creep coefficient. Name,
 * E, Poisson and UnitMass read the wrapped material on each access, while the strength values are
 * snapshots taken at construction. The static column list keys its columns with strings that match
 * property names here, such as "Fck" and "OtherParameters".
 */
using CI.Common.UnitConverters;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Material.Ec2;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Web;
using System.Windows;
namespace GALVENO.UI.StructModel.Libraries.Material.Html.EC2
{
    public class DRMaterialConcreteEc2VM
    {
        /// <summary>
        /// The wrapped material is null when material.Material is not an IMatConcrete, and then
        /// Name, E, Poisson and UnitMass throw on access.
        /// </summary>
        private IMatConcrete mat;
        /// <summary>
        /// Raw markup for the Other column; it stays null unless the material is an
        /// IMatConcreteECEN.
        /// </summary>
        private HtmlString otherParameters;
        /// <summary>
        /// material supplies both the EN material and the diagram strains actually used.
        /// materialSLS may be null, which only drops the creep coefficient line. requiredCulture is
        /// passed to every converter call.
        /// </summary>
        public DRMaterialConcreteEc2VM(MaterialDiagramConcreteULSEc2 material, MaterialDiagramConcreteSLSEc2 materialSLS, CultureInfo requiredCulture)
        {
            this.mat = material.Material as IMatConcrete;
            // Only an EN concrete fills the strength values and the HTML block; any other concrete
            // leaves Fck, Fctk005, Ecm and Fctm at 0 and OtherParameters null.
            if (mat is IMatConcreteECEN)
            {
                var materialEc2 = mat as IMatConcreteECEN;
                this.Fck = materialEc2.Fck;
                this.Fctk005 = materialEc2.Fctk_0_05;
                this.Ecm = materialEc2.Ecm;
                this.Fctm = materialEc2.Fctm;
                StringBuilder sb = new StringBuilder();
                var converterStrain = new StrainConverter();
                var converterStress = new StressConverter();
                var converterCoeff = new CoeffConverter();
                var converterForcePerLength = new PLConverter();
                var converterMatConc = new MatConcreteEc2BlockConverter();
                ResourceDictionary res = new ResourceDictionary();
                res.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });
                // Each strain line shows the diagram's own value first (Eps2 or EpsMin of the ULS
                // diagram), then the material's code value converted with the "signOnly"
                // parameter. The spans end in a comma with no break, so they share a line with the
                // diagram type that follows.
                if (materialEc2.DiagramType == ConcDiagramType.Parabolic)
                {
                    var epsc2 = string.Format("<span>ε<sub>c2</sub> = {0} {1},</span>", converterStrain.Convert(material.Eps2, typeof(string), null, requiredCulture), converterStrain.Convert(materialEc2.Epsc2, typeof(string), "signOnly", requiredCulture));
                    sb.AppendLine(epsc2);
                    var epscu2 = string.Format("<span>ε<sub>cu2</sub> = {0} {1},</span>", converterStrain.Convert(material.EpsMin, typeof(string), null, requiredCulture), converterStrain.Convert(materialEc2.Epscu2, typeof(string), "signOnly", requiredCulture));
                    sb.AppendLine(epscu2);
                }
                // The parabolic-rectangular case reuses the diagram's Eps2 and EpsMin but labels
                // them c3 and cu3 and pairs them with Epsc3 and Epscu3. A diagram type matching
                // neither branch adds no strain lines.
                if (materialEc2.DiagramType == ConcDiagramType.ParabolicRectangular)
                {
                    var epsc3 = string.Format("<span>ε<sub>c3</sub> = {0} {1},</span>", converterStrain.Convert(material.Eps2, typeof(string), null, requiredCulture), converterStrain.Convert(materialEc2.Epsc3, typeof(string), "signOnly", requiredCulture));
                    sb.AppendLine(epsc3);
                    var epscu3 = string.Format("<span>ε<sub>cu3</sub> = {0} {1},</span>", converterStrain.Convert(material.EpsMin, typeof(string), null, requiredCulture), converterStrain.Convert(materialEc2.Epscu3, typeof(string), "signOnly", requiredCulture));
                    sb.AppendLine(epscu3);
                }
                // The label is a localized resource, and the value comes from the block converter
                // with the "DiagramType" parameter; the trailing br ends the strain and type line.
                string diagType = string.Format("<span>{0}: {1}</span><br/>", PrideZa.Translation.Resources.MaterialDictionary_DiagramType, converterMatConc.Convert(materialEc2, typeof(string), "DiagramType", requiredCulture));
                sb.AppendLine(diagType);
                // The diagram shape parameters and softening coefficients are listed only when the
                // advanced module is available.
                if (DRDesignTemplatesTools.AdvancedModuleAvailable())
                {
                    // rc, rs and rt are formatted by string.Format without a format provider, so
                    // they follow the current culture rather than requiredCulture.
                    var configDiagram = string.Format("<span>rc: {0}, rs: {1}, rt: {2}</span><br/>", material.DiagramParamRc, material.DiagramParamRs, material.DiagramParamRt);
                    sb.AppendLine(configDiagram);
                    // The L1, L2 and L13 values are CoeffSoftening1, 2 and 3, each formatted
                    // through the coefficient converter.
                    var coeffL = string.Format("<span>L1: {0}, L2: {1}, L13: {2}</span><br/>", converterCoeff.Convert(material.CoeffSoftening1, typeof(string), null, requiredCulture), converterCoeff.Convert(material.CoeffSoftening2, typeof(string), null, requiredCulture), converterCoeff.Convert(material.CoeffSoftening3, typeof(string), null, requiredCulture));
                    sb.AppendLine(coeffL);
                }
                // The creep coefficient comes from the SLS diagram, so it appears only when one
                // was passed.
                if (materialSLS != null)
                {
                    var creepCoefficient = string.Format("<span>{0}: {1}</span><br/>", DRDModeler.Properties.Resources.CreepCoefficient, converterCoeff.Convert(materialSLS.CreepCoefficient, typeof(string), null, requiredCulture));
                    sb.AppendLine(creepCoefficient);
                }
                // Wrapping the text in HtmlString marks the composed spans as markup to be emitted
                // as is, in contrast to the encoded Name.
                this.otherParameters = new HtmlString(sb.ToString());
            }
        }
        /// <summary>
        /// Material name
        /// </summary>
        public string Name
        {
            get
            {
                // The name is HTML-encoded because it is placed as text into the same HTML output
                // that carries the raw OtherParameters markup.
                return HttpUtility.HtmlEncode(mat.Name);
            }
        }
        /// <summary>
        /// Specified Compressive Cylinder Strength - 28 Days (MPa)
        /// </summary>
        public double Fck
        {
            get;
            set;
        }
        /// <summary>
        /// Mean concrete cylinder compressive strength (MPa)
        /// </summary>
        public double Fcm
        {
            get;
            set;
        }
        public double Fctm
        {
            get;
            set;
        }
        public double Fctk005
        {
            get;
            set;
        }
        public double Fctk095
        {
            get;
            set;
        }
        public double Ecm
        {
            get;
            set;
        }
        public HtmlString OtherParameters
        {
            get
            {
                return otherParameters;
            }
        }
        /// <summary>
        /// E, Poisson and UnitMass read the wrapped material on each call instead of being stored
        /// by the constructor.
        /// </summary>
        public double E
        {
            get
            {
                return mat.E;
            }
        }
        public double Poisson
        {
            get
            {
                return mat.Poisson;
            }
        }
        public double UnitMass
        {
            get
            {
                return mat.UnitMass;
            }
        }
        /// <summary>
        /// Returns the column layout for the concrete table. Each column's first argument is a key
        /// matching a property of this class. Its header is a localized string or a subscripted
        /// symbol built with WriteSubscriptValue, and numeric columns carry the converter that
        /// formats them, plus an explanation text resource.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialConcreteEc2ColDef(CultureInfo requiredCulture)
        {
            var rm = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
            var resourcesDictionary = new ResourceDictionary();
            resourcesDictionary.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });
            var converterStress = new StressConverter();
            var converterCoeff = new CoeffConverter();
            var converterUnitWeight = new UnitWeightConverter();
            // Name spans two rows, and OtherParameters sets ColumnAsRow with ColumnAsRowBegin 2.
            // The last two entries reuse the "Ecm" key, are flagged OnlyForExplanations and carry
            // epsilon c and epsilon cu headers.
            return new[]{
        new TableColumnDefinition("Name", rm.GetString("Name", requiredCulture), null)
                        {
                            // Name is the only left-aligned column; every numeric column is
                            // right-aligned, and OtherParameters sets no alignment.
                            HorizontalAlignment = HorizontalAlignment.Left,
                            RowSpanCount = 2,
                        },
                        new TableColumnDefinition("Fck", "f".WriteSubscriptValue("ck"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpFck, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("Fctk005", "f".WriteSubscriptValue("ctk,0.05"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpFctk05, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("Fctm", "f".WriteSubscriptValue("ctm"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpFctm, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("Ecm", "E".WriteSubscriptValue("cm"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpEcm, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                         new TableColumnDefinition("OtherParameters", rm.GetString("Other", requiredCulture), null)
                        {
                            ColumnAsRow = true,
                            ColumnAsRowBegin = 2,
                        },
                        new TableColumnDefinition("Ecm", "ε".WriteSubscriptValue("c"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpEpsc1, true)
                        {
                            OnlyForExplanations = true,
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("Ecm", "ε".WriteSubscriptValue("cu"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpEpscu, true)
                        {
                            OnlyForExplanations = true,
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                };
        }
    }
}

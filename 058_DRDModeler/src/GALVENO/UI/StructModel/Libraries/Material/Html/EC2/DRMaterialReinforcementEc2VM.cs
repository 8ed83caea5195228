/*
 * Builds the view model for one Eurocode 2 reinforcing steel row in an HTML material table,
 * together with that table's column layout. The constructor takes the EN reinforcement material,
 * its bar surface and the ULS diagram polygon, then composes a short HTML block of two limit
 * strains. Yield strength, the ftk/fyk ratio, modulus, unit mass and ultimate strain are read from
 * the material on each access. BarSurface turns the surface enum into a localized word. The column
 * keys in the static list match property names here.
 */
using CI.Common.UnitConverters;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.Ec2;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Material.Style;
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
    public class DRMaterialReinforcementEc2VM
    {
        /// <summary>
        /// Null when material.Material is not an IMatReinforcementECEN, which makes the constructor
        /// throw at mat.Epsuk.
        /// </summary>
        private IMatReinforcementECEN mat;
        private ReinfBarSurface barSurface;
        private HtmlString otherParameters;
        public DRMaterialReinforcementEc2VM(MaterialDiagramReinfSteelULSEc2 material, CultureInfo requiredCulture)
        {
            mat = material.Material as IMatReinforcementECEN;
            // Dereferenced without a check, so material.Material must be a
            // DRMaterialReinforcementEc2 or construction fails with NullReferenceException.
            barSurface = (material.Material as DRMaterialReinforcementEc2).BarSurface;
            // Diagram stays null when the diagram is not a polygon.
            Diagram = material.Diagram.Diagram as IPolygon2D;
            StringBuilder sb = new StringBuilder();
            var converterStrain = new StrainConverter();
            // Both the ε_st and ε_sc lines print mat.Epsuk, each followed by a 1.0 formatted with
            // the "signOnly" parameter. Unlike the prestressing steel model, ε_sc is not fixed at
            // zero.
            var epsst = string.Format("<span>ε<sub>st</sub> = {0} {1},</span>", converterStrain.Convert(mat.Epsuk, typeof(string), null, requiredCulture), converterStrain.Convert(1.0, typeof(string), "signOnly", requiredCulture));
            sb.AppendLine(epsst);
            var epssc = string.Format("<span>ε<sub>sc</sub> = {0} {1},</span>", converterStrain.Convert(mat.Epsuk, typeof(string), null, requiredCulture), converterStrain.Convert(1.0, typeof(string), "signOnly", requiredCulture));
            sb.AppendLine(epssc);
            // The block has no br, so the two comma-terminated spans render on one line.
            this.otherParameters = new HtmlString(sb.ToString());
        }
        public IPolygon2D Diagram { get; private set; }
        /// <summary>
        /// Material name
        /// </summary>
        public string Name
        {
            get
            {
                return HttpUtility.HtmlEncode(mat.Name);
            }
        }
        /// <summary>
        ///  k = (ftk / fyk)k
        /// </summary>
        public double K
        {
            get
            {
                // K is the material's ratio of ftk to fyk; its table column formats it through the
                // coefficient converter.
                return mat.CoeffFtkByFyk;
            }
        }
        /// <summary>
        /// Characteristic yield strength (MPa)
        /// </summary>
        public double Fyk
        {
            get
            {
                return mat.Fyk;
            }
        }
        /// <summary>
        /// Modulus of elasticity(MPa)
        /// </summary>
        public double E
        {
            get
            {
                return mat.E;
            }
        }
        /// <summary>
        /// Unit mass (kg/m3)
        /// </summary>
        public double UnitMass
        {
            get
            {
                return mat.UnitMass;
            }
        }
        public double Epsuk
        {
            get
            {
                return mat.Epsuk;
            }
        }
        /// <summary>
        /// Shape of bar
        /// </summary>
        public string BarSurface
        {
            get
            {
                // Only Smooth and Ribbed have labels; any other value gives an empty string.
                switch (barSurface)
                {
                    case ReinfBarSurface.Smooth:
                        return GALVENO.UI.StructModel.Libraries.Properties.Resources.Smooth;
                    case ReinfBarSurface.Ribbed:
                        return GALVENO.UI.StructModel.Libraries.Properties.Resources.Ribbed;
                    default:
                        return string.Empty;
                }
            }
        }
        public HtmlString OtherParameters
        {
            get
            {
                return otherParameters;
            }
        }
        /// <summary>
        /// Exposes the material's diagram type; no column in the table uses it.
        /// </summary>
        public ReinfDiagramType DiagrmaType
        {
            get
            {
                return mat.DiagramType;
            }
        }
        /// <summary>
        /// The column order is name, Fyk, K, E, UnitMass, Epsuk, BarSurface and then
        /// OtherParameters as a row. The method shares its name with the prestressing steel one, so
        /// the layout depends on the class it is called on.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialReinfENColDef(CultureInfo requiredCulture)
        {
            // Headers fetched with requiredCulture come from the library resources. The
            // explanation strings and the Surface header come from static resource properties with
            // no culture argument.
            var rm = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
            var resourcesDictionary = new ResourceDictionary();
            resourcesDictionary.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });
            var converterStress = new StressConverter();
            var converterStrain = new StrainConverter();
            var converterCoeff = new CoeffConverter();
            var converterUnitWeight = new UnitWeightConverter();
            // K gets only a plain "k" header and no explanation, and BarSurface has no converter
            // since the property is already text.
            return new[]{
                        new TableColumnDefinition("Name", rm.GetString("Name", requiredCulture), null)
                        {
                            // Name spans two rows and is the only left-aligned column.
                            RowSpanCount = 2,
                            HorizontalAlignment = HorizontalAlignment.Left,
                        },
                        new TableColumnDefinition("Fyk", "f".WriteSubscriptValue("yk"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpFyk, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("K", "k", converterCoeff)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("E", "E".WriteSubscriptValue("s"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpEr, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("UnitMass", rm.GetString("UnitMass", requiredCulture), converterUnitWeight)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("Epsuk", "ε".WriteSubscriptValue("uk"), converterStrain, PrideZa.Translation.Resources.MaterialDictionary_ExpEpsuk, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("BarSurface", DRDModeler.Properties.Resources.Surface, null)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("OtherParameters", rm.GetString("Other", requiredCulture), null)
                        {
                            ColumnAsRow = true,
                            ColumnAsRowBegin = 2,
                        },
                    };
        }
    }
}

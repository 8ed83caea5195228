/*
 * Builds the view model for one Eurocode 2 prestressing steel row in an HTML material table,
 * together with that table's column layout. The constructor takes the EN prestressing material,
 * its surface characteristic and the ULS diagram polygon. It then composes a short HTML block with
 * two limit strains. The other properties read the material each time they are accessed, and
 * BarSurface turns the surface enum into a localized word. The static column list keys its columns
 * with names of the properties here.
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
    public class DRMaterialPreStressSteelEc2VM
    {
        /// <summary>
        /// Null if material.Material is not an IMatPrestressSteelECEN; the constructor then throws
        /// when it reads mat.Epsuk.
        /// </summary>
        private IMatPrestressSteelECEN mat;
        private SurfaceCharacteristicType surfaceCharacteristic;
        private HtmlString otherParameters;
        public DRMaterialPreStressSteelEc2VM(MaterialDiagramPrestressSteelULSEc2 material, CultureInfo requiredCulture)
        {
            mat = material.Material as IMatPrestressSteelECEN;
            // This cast is dereferenced without a check, so a material of any other type throws
            // NullReferenceException during construction.
            surfaceCharacteristic = (material.Material as DRMaterialPrestressSteelEc2).SurfaceCharacteristic;
            // The diagram is exposed only when it is a polygon; any other diagram shape leaves
            // Diagram null.
            Diagram = material.Diagram.Diagram as IPolygon2D;
            StringBuilder sb = new StringBuilder();
            var converterStrain = new StrainConverter();
            // The ε_st line shows Epsuk, and its second converter call formats a constant 1.0 with
            // the "signOnly" parameter, as the next line does.
            var epsst = string.Format("<span>ε<sub>st</sub> = {0} {1},</span>", converterStrain.Convert(mat.Epsuk, typeof(string), null, requiredCulture), converterStrain.Convert(1.0, typeof(string), "signOnly", requiredCulture));
            sb.AppendLine(epsst);
            // The ε_sc line prints a fixed 0.0 rather than a material value, so every prestressing
            // steel reports zero here.
            var epssc = string.Format("<span>ε<sub>sc</sub> = {0} {1},</span>", converterStrain.Convert(0.0, typeof(string), null, requiredCulture), converterStrain.Convert(1.0, typeof(string), "signOnly", requiredCulture));
            sb.AppendLine(epssc);
            // Both spans end in a comma and the block has no br, so they render on one line.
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
        /// Corresponding tensile strength (MPa)
        /// </summary>
        public double Fpk
        {
            get
            {
                return mat.Fpk;
            }
        }
        /// <summary>
        /// Tensile strength at the 0.1 % strain limit (MPa)
        /// </summary>
        public double Fp01k
        {
            get
            {
                return mat.Fp01k;
            }
        }
        /// <summary>
        /// Shape of bar
        /// </summary>
        public string BarSurface
        {
            get
            {
                // Ribbed, Plain and Indented map to localized words. Any other value, including an
                // undefined enum value, yields an empty string rather than throwing.
                switch (surfaceCharacteristic)
                {
                    case SurfaceCharacteristicType.Ribbed:
                        return GALVENO.UI.StructModel.Libraries.Properties.Resources.Ribbed;
                    case SurfaceCharacteristicType.Plain:
                        return GALVENO.UI.StructModel.Libraries.Properties.Resources.Plain;
                    case SurfaceCharacteristicType.Indented:
                        return GALVENO.UI.StructModel.Libraries.Properties.Resources.Indented;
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
        /// Passes the material's diagram type through unchanged; no table column uses it.
        /// </summary>
        public ReinfDiagramType DiagrmaType
        {
            get
            {
                return mat.DiagramType;
            }
        }
        /// <summary>
        /// Returns the prestressing steel layout: the name over two rows, then Fpk, Fp01k, E,
        /// UnitMass, Epsuk and BarSurface, with OtherParameters set to ColumnAsRow from 2.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialReinfENColDef(CultureInfo requiredCulture)
        {
            // Headers looked up with requiredCulture come from the library resources. The
            // explanation texts and the Surface header come from static resource properties that
            // take no culture argument.
            var rm = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
            var resourcesDictionary = new ResourceDictionary();
            resourcesDictionary.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });
            var converterStress = new StressConverter();
            var converterStrain = new StrainConverter();
            var converterCoeff = new CoeffConverter();
            var converterUnitWeight = new UnitWeightConverter();
            // UnitMass and BarSurface carry no explanation text, and BarSurface has no converter
            // because the property is already a localized string.
            return new[]{
                        new TableColumnDefinition("Name", rm.GetString("Name", requiredCulture), null)
                        {
                            // Name is the only left-aligned column; OtherParameters sets no
                            // alignment.
                            RowSpanCount = 2,
                            HorizontalAlignment = HorizontalAlignment.Left,
                        },
                        new TableColumnDefinition("Fpk", "f".WriteSubscriptValue( "pk"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpFpk, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("Fp01k", "f".WriteSubscriptValue( "p01k"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpFp01k, true)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                        new TableColumnDefinition("E", "E".WriteSubscriptValue("s"), converterStress, PrideZa.Translation.Resources.MaterialDictionary_ExpEp, true)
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
                        new TableColumnDefinition("OtherParameters", rm.GetString("Other", requiredCulture) , null)
                        {
                            ColumnAsRow = true,
                            ColumnAsRowBegin = 2,
                        },
                    };
        }
    }
}

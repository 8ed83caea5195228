/*
 * Builds the view model for one steel material row in an HTML material table, together with the
 * column layout for that table. The constructor only stores the material cast to IMatSteel. Name,
 * modulus, Poisson's ratio and unit mass are read from it on each access. Fy and Fu are plain
 * settable values that the constructor does not fill.
 */
using CI.Common.UnitConverters;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.Libraries.Material.Ec2;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Web;
using System.Windows;
namespace GALVENO.UI.StructModel.Libraries.Material.Html.EC2
{
    public class DRMaterialSteelEc2VM
    {
        /// <summary>
        /// Null when material.Material is not an IMatSteel, and then every property backed by the
        /// material throws.
        /// </summary>
        private IMatSteel mat;
        public DRMaterialSteelEc2VM(MaterialDiagramSteel material, CultureInfo requiredCulture)
        {
            this.mat = material.Material as IMatSteel;
        }
        /// <summary>
        /// Material name
        /// </summary>
        public string Name
        {
            get
            {
                // The name is HTML-encoded so it renders as text inside the HTML table.
                return HttpUtility.HtmlEncode(mat.Name);
            }
        }
        /// <summary>
        /// Minimum Yield Stress (tension strength of profile)
        /// </summary>
        public double Fy
        {
            get;
            set;
        }
        /// <summary>
        /// Minimum Tensile Ultimate Stress (Max. tensile stress at collapse)
        /// </summary>
        public double Fu
        {
            get;
            set;
        }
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
        /// Only two columns are defined: the name over two rows, and E formatted as a stress with a
        /// plain header and no explanation. Fy, Fu, Poisson and UnitMass have properties but no
        /// column.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetMaterialSteelENColDef(CultureInfo requiredCulture)
        {
            var rm = GALVENO.UI.StructModel.Libraries.Properties.Resources.ResourceManager;
            var converterStress = new StressConverter();
            var converterCoeff = new CoeffConverter();
            var converterUnitWeight = new UnitWeightConverter();
            return new[]{
                        new TableColumnDefinition("Name", rm.GetString("Name", requiredCulture), null)
                        {
                            HorizontalAlignment = HorizontalAlignment.Left,
                            RowSpanCount = 2,
                        },
                        new TableColumnDefinition("E", "E", converterStress)
                        {
                            HorizontalAlignment = HorizontalAlignment.Right,
                        },
                    };
        }
    }
}

/*
 * Builds the view model for one SIA prestressing steel shown in an HTML material table. For a
 * non-null material, the constructor copies Fpk and Fp01k through the SIA interface. It then
 * writes ten spans into OtherParameters in three lines of five, two and three spans. These cover
 * geometry, strain, the text classifications from a block converter, the relaxation coefficients
 * and the wire count. Name, E, Poisson and UnitMass read the wrapped material on each access.
 */
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.StructModel.Libraries.Material.SIA;
using System.Windows;
using System.Globalization;
using System.Net;
using Microsoft.AspNetCore.Html;
using PrideZa.Translation;
using System.Text;
using CI.Common.UnitConverters;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	public class MaterialSIAPrestressSteelTableVM
    {
        /// <summary>
        /// Wrapped material, set once in the constructor; Name and the mechanical properties read
        /// through it.
        /// </summary>
        GALVENO.StructModel.Libraries.Material.IMatPrestressSteel mat;
        /// <summary>
        /// get Name of material
        /// </summary>
        public string Name
        {
            get => WebUtility.HtmlEncode(mat.Name);
        }

        /// <summary>
        /// Gets or sets the characteristic ultimate strength
        /// </summary>
        public double Fpk { get; set; }

        /// <summary>
        /// Gets or sets the characteristic 0.1% offset yield strength.
        /// </summary>
        public double Fp01k { get; set; }

        /// <summary>
        /// Markup that is written without encoding; it stays null when the constructor receives a
        /// null material.
        /// </summary>
        public HtmlString OtherParameters => otherParameters;
        private HtmlString otherParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialSIAPrestressSteelTableVM"/> class.
        /// </summary>
        /// <param name="material">material object</param>
        public MaterialSIAPrestressSteelTableVM(GALVENO.StructModel.Libraries.Material.IMatPrestressSteel material, CultureInfo requiredCulture)
        {
            mat = material;
            // With a null material, Fpk and Fp01k stay 0 and OtherParameters stays null.
            if (material != null)
            {
                IMatPrestressSteelSIA mtrlSSTLDn = material as IMatPrestressSteelSIA;
                // The strengths are copied once, so later changes to the material do not reach
                // these two properties.
                this.Fpk = mtrlSSTLDn.Fpk;
                this.Fp01k = mtrlSSTLDn.Fp01k;

                StringBuilder sb = new StringBuilder();
                CoeffConverter coefConv = new CoeffConverter();
                StrainConverter strainConv = new StrainConverter();
                StressConverter stressConv = new StressConverter();
                PLLConverter pLLConverter = new PLLConverter();
                PLConverter pLConverter = new PLConverter();
                MatPrestressSteelSIABlockConverter matSlabSIABlockConverter = new MatPrestressSteelSIABlockConverter();
                ResourceDictionary res = new ResourceDictionary();
                res.MergedDictionaries.Add(new ResourceDictionary { Source = new System.Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });

                // Diameter goes through the PL converter and area through the PLL converter, each
                // printed as the value followed by the "signOnly" output.
                string line = $"<span>Φ = {pLConverter.Convert(mtrlSSTLDn.Diameter, typeof(string), null, requiredCulture)} {pLConverter.Convert(mtrlSSTLDn.Diameter, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>{Resources.MaterialDictionary_Area} = {pLLConverter.Convert(mtrlSSTLDn.Area, typeof(string), null, requiredCulture)} {pLLConverter.Convert(mtrlSSTLDn.Area, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>ε<sub>uk</sub> = {strainConv.Convert(mtrlSSTLDn.Epsuk, typeof(string), null, requiredCulture)} {strainConv.Convert(mtrlSSTLDn.Epsuk, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);

                // The text fields use a colon instead of an equals sign. Their labels come from
                // Properties.Resources, while Area, DiagramType and NumberOfWires use the
                // Resources.MaterialDictionary_ entries.
                line = $"<span>{Properties.Resources.Type}: {matSlabSIABlockConverter.Convert(mtrlSSTLDn, typeof(string), "Type", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>{Properties.Resources.SurfaceCharacteristic}: {matSlabSIABlockConverter.Convert(mtrlSSTLDn, typeof(string), "SurfaceCharacteristic", requiredCulture)},</span><br/>";
                sb.AppendLine(line);

                line = $"<span>{Properties.Resources.RelaxationClass}: {matSlabSIABlockConverter.Convert(mtrlSSTLDn, typeof(string), "RelaxationClass", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>{Resources.MaterialDictionary_DiagramType}: {matSlabSIABlockConverter.Convert(mtrlSSTLDn, typeof(string), "DiagramType", requiredCulture)},</span><br/>";
                sb.AppendLine(line);

                // Both ρ values are read from the relaxation table through the IRelaxationTableSIA
                // interface and printed without a "signOnly" part.
                line = $"<span>ρ<sub>1000</sub> = {coefConv.Convert((mtrlSSTLDn.RelaxationTable as IRelaxationTableSIA).Ro1000, typeof(string), null, requiredCulture)},</span>";
                sb.AppendLine(line);
                line = $"<span>ρ<sub>∞</sub> = {coefConv.Convert((mtrlSSTLDn.RelaxationTable as IRelaxationTableSIA).RoInfinity, typeof(string), null, requiredCulture)},</span>";
                sb.AppendLine(line);

                // Formatted by string interpolation rather than a converter, so requiredCulture is
                // not applied to the wire count.
                line = $"<span>{Resources.MaterialDictionary_NumberOfWires}: {mtrlSSTLDn.NumberOfWires}</span><br/>";
                sb.AppendLine(line);

                otherParameters = new HtmlString(sb.ToString());
            }
        }

		/// <summary>
		/// Read live from the material on each access.
		/// </summary>
		public double E => mat.E;

        public double Poisson => mat.Poisson;

        public double UnitMass => mat.UnitMass;
	}
}

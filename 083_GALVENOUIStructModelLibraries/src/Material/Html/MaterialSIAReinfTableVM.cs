/*
 * Builds the view model for one SIA reinforcement material in an HTML material table. When the
 * material implements IMatReinforcementSIA, the constructor copies Fsk and Ftk. It then writes
 * seven spans into OtherParameters in two lines of five and two spans. These cover the strength
 * ratio, the ultimate strain and five text classifications supplied by a block converter. Name, E,
 * Poisson and UnitMass read the wrapped material on each access.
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
	/// <summary>
	/// Viewmodel of table reinforcement SIA
	/// </summary>
	public class MaterialSIAReinfTableVM
	{
        /// <summary>
        /// Wrapped material, set once in the constructor and used by Name and the mechanical
        /// properties.
        /// </summary>
        GALVENO.StructModel.Libraries.Material.IMatReinforcement mat;
        /// <summary>
        /// get Name of material
        /// </summary>
        public string Name
        {
            get => WebUtility.HtmlEncode(mat.Name);
        }

        /// <summary>
        /// Gets or sets the characteristic tensile strength.
        /// </summary>
        public double Ftk { get; set; }

        /// <summary>
        /// Gets or sets the characteristic yield strength.
        /// </summary>
        public double Fsk { get; set; }

        /// <summary>
        /// Unencoded markup that stays null when the material is not IMatReinforcementSIA.
        /// </summary>
        public HtmlString OtherParameters => otherParameters;
        private HtmlString otherParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialSIAReinfTableVM"/> class.
        /// </summary>
        /// <param name="material">material object</param>
        public MaterialSIAReinfTableVM(GALVENO.StructModel.Libraries.Material.IMatReinforcement material, CultureInfo requiredCulture)
        {
            mat = material;
            // A non-SIA reinforcement leaves Fsk and Ftk at 0 and OtherParameters at null.
            if (material is IMatReinforcementSIA)
            {
                // The type check above ensures this cast does not yield null.
                IMatReinforcementSIA mtrlReinfSIADn = material as IMatReinforcementSIA;
                this.Fsk = mtrlReinfSIADn.Fsk;
                this.Ftk = mtrlReinfSIADn.Ftk;

                StringBuilder sb = new StringBuilder();
                CoeffConverter coefConv = new CoeffConverter();
                StrainConverter strainConv = new StrainConverter();
                StressConverter stressConv = new StressConverter();
                MatReinforcementSIABlockConverter matSlabSIABlockConverter = new MatReinforcementSIABlockConverter();
                ResourceDictionary res = new ResourceDictionary();
                res.MergedDictionaries.Add(new ResourceDictionary { Source = new System.Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });

                // The ratio comes from CoeffKs and is printed through the coefficient converter
                // with no "signOnly" part.
                string line = $"<span>f<sub>tk</sub>/f<sub>sk</sub> = {coefConv.Convert(mtrlReinfSIADn.CoeffKs, typeof(string), null, requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>ε<sub>uk</sub> = {strainConv.Convert(mtrlReinfSIADn.Epsuk, typeof(string), null, requiredCulture)} {strainConv.Convert(mtrlReinfSIADn.Epsuk, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);

                // One block converter instance serves all five text fields and selects the field
                // by parameter: "Type", "BarSurface", "Class", "Fabrication" or "DiagramType".
                line = $"<span>{Properties.Resources.Type}: {matSlabSIABlockConverter.Convert(mtrlReinfSIADn, typeof(string), "Type", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>{Properties.Resources.BarSurface}: {matSlabSIABlockConverter.Convert(mtrlReinfSIADn, typeof(string), "BarSurface", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>{Properties.Resources.Class}: {matSlabSIABlockConverter.Convert(mtrlReinfSIADn, typeof(string), "Class", requiredCulture)},</span><br/>";
                sb.AppendLine(line);

                line = $"<span>{Resources.MaterialDictionary_Fabrication}: {matSlabSIABlockConverter.Convert(mtrlReinfSIADn, typeof(string), "Fabrication", requiredCulture)},</span>";
                sb.AppendLine(line);

                // Last span, so it has no trailing comma and closes the second line with <br/>.
                line = $"<span>{Resources.MaterialDictionary_DiagramType}: {matSlabSIABlockConverter.Convert(mtrlReinfSIADn, typeof(string), "DiagramType", requiredCulture)}</span><br/>";
                sb.AppendLine(line);

                otherParameters = new HtmlString(sb.ToString());
            }
        }

		/// <summary>
		/// Read live from the material, not copied at construction.
		/// </summary>
		public double E => mat.E;

        public double Poisson => mat.Poisson;

        public double UnitMass => mat.UnitMass;

	}
}

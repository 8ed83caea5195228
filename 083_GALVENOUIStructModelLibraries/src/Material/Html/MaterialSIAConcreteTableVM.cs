/*
 * Builds the view model for one SIA concrete material shown in an HTML material table. The
 * constructor copies the strength values and the tangent modulus from the SIA interface into plain
 * properties. It also assembles all other concrete parameters into one HTML fragment of spans in
 * OtherParameters, formatting each number for the given culture through unit converters. Name, E,
 * Poisson and UnitMass are not copied and read the wrapped material each time they are accessed.
 */
using CI.Common.UnitConverters;
using System.Globalization;
using System.Windows;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.StructModel.Libraries.Material.SIA;
using PrideZa.Translation;
using System.Net;
using Microsoft.AspNetCore.Html;
using System.Text;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	public class MaterialSIAConcreteTableVM
    {
        #region properties
        /// <summary>
        /// Encoded on every read from the wrapped material, so the table text cannot inject markup
        /// through the material name.
        /// </summary>
        public string Name
        {
            get => WebUtility.HtmlEncode(mat.Name);
        }
        /// <summary>
        /// Wrapped material, assigned once in the constructor and read by Name, E, Poisson and
        /// UnitMass.
        /// </summary>
        GALVENO.StructModel.Libraries.Material.IMatConcrete mat;

        /// <summary>
        /// Gets or sets characteristic cylindrical compr. strength
        /// </summary>
        public double Fck { get; set; }

        /// <summary>
        /// Gets or sets mean cylindrical compr. strength
        /// </summary>
        public double Fcm { get; set; }

        /// <summary>
        /// Gets or sets mean axial tensile strength
        /// </summary>
        public double Fctm { get; set; }

        /// <summary>
        /// Gets or sets characteristic axial tensile strength 5% fractile
        /// </summary>
        public double Fctk005 { get; set; }

        /// <summary>
        /// Gets or sets characteristic axial tensile strength 95% fractile
        /// </summary>
        public double Fctk095 { get; set; }

        /// <summary>
        /// Gets or sets tangent modulus of concrete
        /// </summary>
        public double Ecm { get; set; }

        /// <summary>
        /// Prebuilt markup that the HtmlString writes out without encoding; it stays null when the
        /// material is not IMatConcreteSIA.
        /// </summary>
        public HtmlString OtherParameters => otherParameters;
        private HtmlString otherParameters;
        #endregion
        #region constructor
        public MaterialSIAConcreteTableVM(GALVENO.StructModel.Libraries.Material.IMatConcrete material, CultureInfo requiredCulture)
        {
            this.mat = material;
            // For a concrete that is not SIA, Fck through Ecm stay 0 and OtherParameters stays
            // null, while E, Poisson and UnitMass still work.
            if (material is IMatConcreteSIA)
            {
                IMatConcreteSIA conc = material as IMatConcreteSIA;
                this.Fck = conc.Fck;
                this.Fcm = conc.Fcm;
                this.Fctm = conc.Fctm;
                this.Fctk005 = conc.Fctk_0_05;
                this.Fctk095 = conc.Fctk_0_95;
                this.Ecm = conc.Ecm;

                StringBuilder sb = new StringBuilder();

                StrainConverter strainConv = new StrainConverter();
                StressConverter stressConv = new StressConverter();
                CoeffConverter coefConv = new CoeffConverter();
                PLConverter pLConverter = new PLConverter();
                MatConcreteSIABlockConverter matConcreteSIABlockConverter = new MatConcreteSIABlockConverter();
                ResourceDictionary res = new ResourceDictionary();
                res.MergedDictionaries.Add(new ResourceDictionary { Source = new System.Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Material/MaterialDictionary.xaml") });

                // Each quantity is printed as the converted value followed by a second Convert
                // call with the "signOnly" parameter. Spans end in a comma, and a <br/> after τck
                // and after the diagram type splits the eight spans into two lines of four.
                string line = $"<span>ε<sub>c1,d</sub> = {strainConv.Convert(conc.Epsc1d, typeof(string), null, requiredCulture)} {strainConv.Convert(conc.Epsc1d, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);


                line = $"<span>ε<sub>c2,d</sub> = {strainConv.Convert(conc.Epsc2d, typeof(string), null, requiredCulture)} {strainConv.Convert(conc.Epsc2d, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>η<sub>fc</sub> = {coefConv.Convert(conc.Nfc, typeof(string), null, requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>τ<sub>ck</sub> = {stressConv.Convert(conc.Tck, typeof(string), null, requiredCulture)} {stressConv.Convert(conc.Tck, typeof(string), "signOnly", requiredCulture)},</span><br/>";
                sb.AppendLine(line);

                // Label texts from Resources are inserted into the markup as they are, without
                // encoding.
                line = $"<span>{Resources.MaterialDictionary_AggregateSize} = {pLConverter.Convert(conc.StoneDiameter, typeof(string), null, requiredCulture)} {pLConverter.Convert(conc.StoneDiameter, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);

                // The block converter receives the whole material and picks the field from the
                // parameter string: "AggregateType", "CementClass" or "DiagramType".
                line = $"<span>{Resources.MaterialDictionary_AggregateType} = {matConcreteSIABlockConverter.Convert(conc, typeof(string), "AggregateType", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>{Resources.MaterialDictionary_CementClass} = {matConcreteSIABlockConverter.Convert(conc, typeof(string), "CementClass", requiredCulture)},</span>";
                sb.AppendLine(line);

                // Last span of the fragment, so it carries no trailing comma.
                line = $"<span>{Resources.MaterialDictionary_DiagramType} = {matConcreteSIABlockConverter.Convert(conc, typeof(string), "DiagramType", requiredCulture)}</span><br/>";
                sb.AppendLine(line);

                otherParameters = new HtmlString(sb.ToString());
            }
        }

		/// <summary>
		/// Read live from the material, not copied at construction like Fck.
		/// </summary>
		public double E => mat.E;

        public double Poisson => mat.Poisson;

        public double UnitMass => mat.UnitMass;

		#endregion
	}
}

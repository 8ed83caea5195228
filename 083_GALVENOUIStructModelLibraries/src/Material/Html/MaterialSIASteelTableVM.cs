/*
 * Builds the view model for one steel material in an HTML material table. Fy and Fu are always
 * filled from the base steel interface. Only an IMatSteelSIA material also gets OtherParameters,
 * which holds two spans with the 40-subscripted stress values and their "signOnly" outputs.
 */
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.StructModel.Libraries.Material.SIA;
using System.Windows;
using System.Globalization;
using System.Net;
using Microsoft.AspNetCore.Html;
using System.Text;
using CI.Common.UnitConverters;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	public class MaterialSIASteelTableVM
	{
        /// <summary>
        /// Wrapped material, used by Name, E, Poisson and UnitMass.
        /// </summary>
        GALVENO.StructModel.Libraries.Material.IMatSteel mat;

        /// <summary>
        /// Gets or sets the yield strength fy
        /// </summary>
        public double Fy { get; set; }

        /// <summary>
        /// Gets or sets the ultimate strength fu
        /// </summary>
        public double Fu { get; set; }
        /// <summary>
        /// Remains null for steel that is not IMatSteelSIA.
        /// </summary>
        public HtmlString OtherParameters => otherParameters;
        private HtmlString otherParameters;

		public string Name { get => WebUtility.HtmlEncode(mat.Name); }

		public MaterialSIASteelTableVM(GALVENO.StructModel.Libraries.Material.IMatSteel material, CultureInfo requiredCulture)
        {
            mat = material;
            // These are set before the type check, so non-SIA steel still shows yield and ultimate
            // strength; the SIA branch then reads them again through the SIA interface.
            this.Fy = material.fy;
            this.Fu = material.fu;
            if (material is IMatSteelSIA)
            {
                IMatSteelSIA mtlSt = material as IMatSteelSIA;
                this.Fy = mtlSt.fy;
                this.Fu = mtlSt.fu;

                StringBuilder sb = new StringBuilder();
                StressConverter stressConv = new StressConverter();

                // The first span ends with a comma and the second with <br/>, giving one line.
                string line = $"<span>f<sub>y,40</sub> = {stressConv.Convert(mtlSt.fy40, typeof(string), null, requiredCulture)} {stressConv.Convert(mtlSt.fy40, typeof(string), "signOnly", requiredCulture)},</span>";
                sb.AppendLine(line);

                line = $"<span>f<sub>u,40</sub> = {stressConv.Convert(mtlSt.fu40, typeof(string), null, requiredCulture)} {stressConv.Convert(mtlSt.fu40, typeof(string), "signOnly", requiredCulture)}</span><br/>";
                sb.AppendLine(line);

                otherParameters = new HtmlString(sb.ToString());
            }

        }

		public double E => mat.E;

        public double Poisson => mat.Poisson;

        public double UnitMass => mat.UnitMass;
	}
}

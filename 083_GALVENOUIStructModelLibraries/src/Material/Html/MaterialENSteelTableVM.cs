/*
 * Wraps one steel material as a row of an HTML material table. Name, E, Poisson and UnitMass read
 * through to the material, and Fy and Fu are copied at construction. For Eurocode steel,
 * OtherParameters holds f_y,40 and f_u,40 formatted by a stress converter for requiredCulture.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using PrideZa.Translation;
using Microsoft.AspNetCore.Html;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
    public class MaterialENSteelTableVM
    {
        public MaterialENSteelTableVM(IMatSteel material, CultureInfo requiredCulture)
        {
            this.mat = material;
            // The material is dereferenced at once, so a null material throws
            // NullReferenceException here, before any type check.
            Fy = material.fy;
            Fu = material.fu;



            // Only Eurocode steel exposes the thickness-limited values. For any other IMatSteel,
            // OtherParameters stays null, while Fy, Fu, Name, E, Poisson and UnitMass still read
            // from the material.
            if (material is IMatSteelECEN)
            {
                var mat = material as IMatSteelECEN;

                Fy = mat.fy;
                Fu = mat.fu;
                StringBuilder b = new StringBuilder();
                StressConverter rat = new StressConverter();
                // Each stress is converted twice: the null parameter gives the number and
                // "signOnly" the text after it. The second span ends with <br/> and has no comma.
                var t0 = string.Format("<span>f<sub>y,40</sub> = {0} {1},</span>", (string)rat.Convert(mat.fy40, typeof(string), null, requiredCulture), (string)rat.Convert(mat.fy40, typeof(string), "signOnly", requiredCulture));
                b.AppendLine(t0);
                var t1 = string.Format("<span>f<sub>u,40</sub> = {0} {1}</span><br/>", (string)rat.Convert(mat.fu40, typeof(string), null, requiredCulture), (string)rat.Convert(mat.fu40, typeof(string), "signOnly", requiredCulture));
                b.AppendLine(t1);

                // Built once, so later changes to fy40 or fu40 do not reach OtherParameters.
                otherParameters = new HtmlString(b.ToString());
            }
        }

        IMatSteel mat;

        public string Name
        {
            get
            {
                return WebUtility.HtmlEncode(mat.Name);
            }
        }

        public double Fy { get; set; }
        public double Fu { get; set; }
        HtmlString otherParameters;
        public HtmlString OtherParameters => otherParameters;

        public double E => mat.E;
        public double Poisson => mat.Poisson;
        public double UnitMass => mat.UnitMass;
    }
}

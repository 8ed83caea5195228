/*
 * Wraps one reinforcement material as a row of an HTML material table. Name, E, Poisson and
 * UnitMass are read from the wrapped material on every access. Fyk, Ftk and the OtherParameters
 * fragment are taken once in the constructor. For Eurocode reinforcement the constructor runs the
 * ratio, the ultimate strain and five block properties through converters with requiredCulture and
 * joins the spans into one HtmlString. That fragment is never rebuilt, so later edits to the
 * material leave it unchanged.
 */
using CI.Common.UnitConverters;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.StructModel.Libraries.Material.Ec2;
using PrideZa.Translation;
using Microsoft.AspNetCore.Html;
using System;
using System.Net;
using System.Text;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
    public class MaterialENReinfTableVM
    {
        public MaterialENReinfTableVM(IMatReinforcement material, System.Globalization.CultureInfo requiredCulture)
        {
            this.mat = material;
            // With a null or non-EN material, Fyk and Ftk stay 0 and OtherParameters stays null.
            if (material is IMatReinforcementECEN)
            {
                var mat = material as IMatReinforcementECEN;

                Fyk = mat.Fyk;
                Ftk = mat.Ftk;
                StringBuilder b = new StringBuilder();
                CoeffConverter rat = new CoeffConverter();
                StrainConverter strain = new StrainConverter();
                StressConverter stress = new StressConverter();
                MatReinforcementEc2BlockConverter blockConverter = new MatReinforcementEc2BlockConverter();
                ResourceDictionary dictionary = new ResourceDictionary();
                dictionary.MergedDictionaries.Add(new System.Windows.ResourceDictionary
                {
                    Source = new Uri("pack://application:,,,/GALVENO.LibrariesPresentation;component/Material/MaterialDictionary.xaml")
                });

                // Converter results are cast straight to string, so a converter that returned any
                // other non-null type would throw InvalidCastException here.
                var tmp = (string)rat.Convert(mat.CoeffFtkByFyk, typeof(string), null, requiredCulture);
                var t0 = string.Format("<span>f<sub>tk</sub>/f<sub>yk</sub> = {0},</span>", tmp);
                b.AppendLine(t0);
                var tmp2 = (string)strain.Convert(mat.Epsuk, typeof(string), null, requiredCulture);
                // The same strain is converted twice: with a null parameter for the number, and
                // with "signOnly" for the text written after it in the same span.
                var tmpSign = (string)strain.Convert(mat.Epsuk, typeof(string), "signOnly", requiredCulture);
                var t2 = string.Format("<span>ε<sub>uk</sub> = {0} {1},</span>", tmp2, tmpSign);
                b.AppendLine(t2);
                
                // All five block-converter calls get the whole material; only the parameter string
                // ("Type", "BarSurface", "Class", "Fabrication", "DiagramType") differs between
                // them.
                var t3 = string.Format("<span>{0}: {1},</span>", GALVENO.UI.StructModel.Libraries.Properties.Resources.Type, (string)blockConverter.Convert(mat, typeof(string), "Type", requiredCulture));
                b.AppendLine(t3);

                var t4 = string.Format("<span>{0}: {1},</span>", GALVENO.UI.StructModel.Libraries.Properties.Resources.BarSurface, (string)blockConverter.Convert(mat, typeof(string), "BarSurface", requiredCulture));
                b.AppendLine(t4);

                // The <br/> after Class ends the first visual line, and Fabrication and
                // DiagramType follow on a second one. Only the last span has no trailing comma,
                // and the newlines from AppendLine are plain whitespace in HTML.
                var t5 = string.Format("<span>{0}: {1},</span><br/>", GALVENO.UI.StructModel.Libraries.Properties.Resources.Class, (string)blockConverter.Convert(mat, typeof(string), "Class", requiredCulture));
                b.AppendLine(t5);

                var t6 = string.Format("<span>{0}: {1},</span>", Resources.MaterialDictionary_Fabrication, (string)blockConverter.Convert(mat, typeof(string), "Fabrication", requiredCulture));
                b.AppendLine(t6);

                var t7 = string.Format("<span>{0}: {1}</span><br/>", Resources.MaterialDictionary_DiagramType, (string)blockConverter.Convert(mat, typeof(string), "DiagramType", requiredCulture));
                b.AppendLine(t7);

                // HtmlString marks the text as ready markup, so the tags render as written; the
                // converter outputs inside it are not HTML-encoded, unlike Name.
                otherParameters = new HtmlString(b.ToString());
            }            
        }

        IMatReinforcement mat;

        public string Name
        {
            get
            {
                // Encoding turns characters such as < and & in the name into entities so they show
                // as text; a null mat throws NullReferenceException here.
                return WebUtility.HtmlEncode(mat.Name);
            }
        }

        public double Ftk { get; set; }
        public double Fyk { get; set; }
        HtmlString otherParameters;
        public HtmlString OtherParameters => otherParameters;

        public double E => mat.E;
        public double Poisson => mat.Poisson;
        public double UnitMass => mat.UnitMass;
    }
}

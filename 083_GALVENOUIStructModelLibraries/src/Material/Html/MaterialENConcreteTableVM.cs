/*
 * Builds a view model that shows a concrete material as an HTML table row. The constructor copies
 * the strength and modulus values into settable properties. It also joins the remaining parameters
 * into one pre-built HTML fragment, formatted in the culture passed in. Name and elastic
 * properties are read from the wrapped material each time they are accessed. Only a material
 * implementing IMatConcreteEN2004 gets the copied values and the fragment.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.Common;
using PrideZa.Translation;
using Microsoft.AspNetCore.Html;
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html;

using Ec2;

public class MaterialENConcreteTableVM
{
    /// <summary>
    /// Wrapped material, kept so that Name, E, Poisson and UnitMass read its current values rather
    /// than a snapshot.
    /// </summary>
    private IMatConcrete mat;

    /// <summary>
    /// Stays null when the material is not an IMatConcreteEN2004, so the view must tolerate a null
    /// OtherParameters.
    /// </summary>
    private HtmlString otherParameters;

    public MaterialENConcreteTableVM(IMatConcrete material, bool? highStrength, CultureInfo requiredCulture)
    {
        mat = material;

        // Any other concrete type leaves Fck through Ecm at 0 and builds no fragment.
        if (material is IMatConcreteEN2004 concrete)
        {
            Fck = concrete.Fck;
            Fcm = concrete.Fcm;
            Fctm = concrete.Fctm;
            Fctk005 = concrete.Fctk_0_05;
            Fctk095 = concrete.Fctk_0_95;
            Ecm = concrete.Ecm;

            StringBuilder buffer = new StringBuilder();

            CI.Common.UnitConverters.StrainConverter strainConverter = new CI.Common.UnitConverters.StrainConverter();
            CI.Common.UnitConverters.StressConverter stressConverter = new CI.Common.UnitConverters.StressConverter();
            CI.Common.UnitConverters.CoeffConverter coeffConverter = new CI.Common.UnitConverters.CoeffConverter();
            CI.Common.UnitConverters.PLConverter plConverter = new CI.Common.UnitConverters.PLConverter();

            var matBlockConverter = new MatConcreteEc2BlockConverter();

            string sourcePath = "CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml";

            ResourceDictionary res = new ResourceDictionary();
            res.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri($"pack://application:,,,/{sourcePath}") });


            // Each strain is converted twice: once with a null parameter for the number, and once
            // with "signOnly" for the text in the slot after it.
            string epsc2 = string.Format("<span>ε<sub>c2</sub> = {0} {1},</span>",
                strainConverter.Convert(concrete.Epsc2, typeof(string), null, requiredCulture),
                strainConverter.Convert(concrete.Epsc2, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(epsc2);

            string epscu2 = string.Format("<span>ε<sub>cu2</sub> = {0} {1},</span>",
                strainConverter.Convert(concrete.Epscu2, typeof(string), null, requiredCulture),
                strainConverter.Convert(concrete.Epscu2, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(epscu2);

            string epsc3 = string.Format("<span>ε<sub>c3</sub> = {0} {1},</span>",
                strainConverter.Convert(concrete.Epsc3, typeof(string), null, requiredCulture),
                strainConverter.Convert(concrete.Epsc3, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(epsc3);

            // The trailing <br/> ends the first line of the fragment, which holds the four strain
            // limits.
            string epscu3 = string.Format("<span>ε<sub>cu3</sub> = {0} {1},</span><br/>",
                strainConverter.Convert(concrete.Epscu3, typeof(string), null, requiredCulture),
                strainConverter.Convert(concrete.Epscu3, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(epscu3);

            string n = string.Format("<span>{0}: {1},</span>",
                Resources.MaterialDictionary_Nfactor,
                coeffConverter.Convert(concrete.NFactor, typeof(string), null, requiredCulture));
            buffer.AppendLine(n);

            string aggregateSize = string.Format("<span>{0} = {1} {2},</span>",
                Resources.MaterialDictionary_AggregateSize,
                plConverter.Convert(concrete.StoneDiameter, typeof(string), null, requiredCulture),
                plConverter.Convert(concrete.StoneDiameter, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(aggregateSize);

            // With highStrength null, only the cement class is shown. With true or false,
            // GetCementClassCoeff(highStrength.Value) adds "(s = coefficient)" after the class.
            string cementClass = highStrength == null
               ? string.Format("<span>{0}: {1},</span>",
               Resources.MaterialDictionary_CementClass, matBlockConverter.Convert(concrete, typeof(string), "CementClass", requiredCulture))
               : string.Format("<span>{0}: {1} (s = {2}),</span>",
               Resources.MaterialDictionary_CementClass, matBlockConverter.Convert(concrete, typeof(string), "CementClass", requiredCulture),
               coeffConverter.Convert(concrete.GetCementClassCoeff(highStrength.Value), typeof(string), null, requiredCulture));
            buffer.AppendLine(cementClass);

            // The last entry has no trailing comma and closes the second line with <br/>.
            string diagramType = string.Format("<span>{0}: {1}</span><br/>", Resources.MaterialDictionary_DiagramType,
                matBlockConverter.Convert(concrete, typeof(string), "DiagramType", requiredCulture));
            buffer.AppendLine(diagramType);

            // HtmlString marks the fragment as markup, so a view writes it out as is, without
            // encoding it again.
            otherParameters = new HtmlString(buffer.ToString());
        }
    }

    /// <summary>
    /// Encoded here because the name is free text going into HTML, unlike the fragment.
    /// </summary>
    public string Name => WebUtility.HtmlEncode(mat.Name);

    public double Fck { get; set; }

    public double Fcm { get; set; }

    public double Fctm { get; set; }

    public double Fctk005 { get; set; }

    public double Fctk095 { get; set; }

    public double Ecm { get; set; }

    public HtmlString OtherParameters => otherParameters;

    public double E => mat.E;

    public double Poisson => mat.Poisson;

    public double UnitMass => mat.UnitMass;
}

/*
 * Builds a view model that shows a prestressing steel material as an HTML table row. The
 * constructor copies the characteristic strengths into settable properties. It also joins the
 * remaining properties into one HTML fragment of four lines: forces and relaxation, geometry and
 * strain, type, and then classification with diagram and wire count. Name and elastic properties
 * are read from the wrapped material on each access. A null material leaves the strengths at 0 and
 * the fragment null.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using PrideZa.Translation;
using Microsoft.AspNetCore.Html;
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html;

using Ec2;

public class MaterialENPrestressSteelTableVM
{
    private IMatPrestressSteel mat;

    private HtmlString otherParameters;

    public MaterialENPrestressSteelTableVM(IMatPrestressSteel material, CultureInfo requiredCulture)
    {
        mat = material;
        // For a non-null material the code reads its members right away, so it must also implement
        // IMatPrestressSteelECEN.
        if (material != null)
        {
            var prestress = material as IMatPrestressSteelECEN;

            Fpk = prestress.Fpk;
            Fp01k = prestress.Fp01k;

            StringBuilder buffer = new StringBuilder();

            CI.Common.UnitConverters.CoeffConverter coeffConverter = new CI.Common.UnitConverters.CoeffConverter();
            CI.Common.UnitConverters.StrainConverter strainConverter = new CI.Common.UnitConverters.StrainConverter();
            CI.Common.UnitConverters.StressConverter stressConverter = new CI.Common.UnitConverters.StressConverter();
            CI.Common.UnitConverters.ForceConverter forceConverter = new CI.Common.UnitConverters.ForceConverter();
            CI.Common.UnitConverters.PLLConverter pLLConverter = new CI.Common.UnitConverters.PLLConverter();
            CI.Common.UnitConverters.PLConverter plConverter = new CI.Common.UnitConverters.PLConverter();

            var matBlockConverter = new MatPrestressSteelEc2BlockConverter();

            string sourcePath = "CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml";

            ResourceDictionary res = new ResourceDictionary();
            res.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri($"pack://application:,,,/{sourcePath}") });

            // Each quantity goes through its converter twice. The null parameter gives the number
            // and "signOnly" fills the slot after it.
            string fm = string.Format("<span>F<sub>m</sub> = {0} {1},</span>",
                forceConverter.Convert(prestress.Fm, typeof(string), null, requiredCulture),
                forceConverter.Convert(prestress.Fm, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(fm);

            string fp01 = string.Format("<span>F<sub>p01</sub> = {0} {1},</span>",
                forceConverter.Convert(prestress.Fp01, typeof(string), null, requiredCulture),
                forceConverter.Convert(prestress.Fp01, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(fp01);

            // Fr is formatted as a stress, while Fm and Fp01 just above are formatted as forces.
            string fr = string.Format("<span>F<sub>r</sub> = {0} {1},</span>",
                stressConverter.Convert(prestress.Fr, typeof(string), null, requiredCulture),
                stressConverter.Convert(prestress.Fr, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(fr);

            // The relaxation values come from the material's RelaxationTable, which must be an
            // IRelaxationTableEN for these two reads.
            string ro1000 = string.Format("<span>ρ<sub>1000</sub> = {0},</span>",
                coeffConverter.Convert((prestress.RelaxationTable as IRelaxationTableEN).Ro1000, typeof(string), null, requiredCulture));
            buffer.AppendLine(ro1000);

            // The <br/> ends the first line: forces, Fr and the two relaxation values.
            string roInfinity = string.Format("<span>ρ<sub>∞</sub> = {0},</span><br/>",
                coeffConverter.Convert((prestress.RelaxationTable as IRelaxationTableEN).RoInfinity, typeof(string), null, requiredCulture));
            buffer.AppendLine(roInfinity);

            string phi = string.Format("<span>Φ = {0} {1},</span>",
                plConverter.Convert(prestress.Diameter, typeof(string), null, requiredCulture),
                plConverter.Convert(prestress.Diameter, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(phi);

            // The area goes through the PLL converter, while the diameter above uses the PL
            // converter.
            string area = string.Format("<span>{0} = {1} {2},</span>", Resources.MaterialDictionary_Area,
                pLLConverter.Convert(prestress.Area, typeof(string), null, requiredCulture),
                pLLConverter.Convert(prestress.Area, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(area);

            string epsuk = string.Format("<span>ε<sub>uk</sub> = {0} {1},</span>",
                strainConverter.Convert(prestress.Epsuk, typeof(string), null, requiredCulture),
                strainConverter.Convert(prestress.Epsuk, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(epsuk);

            string agt = string.Format("<span>A<sub>gt</sub> = {0} {1},</span>",
                strainConverter.Convert(prestress.Agt, typeof(string), null, requiredCulture),
                strainConverter.Convert(prestress.Agt, typeof(string), "signOnly", requiredCulture));
            buffer.AppendLine(agt);

            // These labels come from the library's own Properties.Resources. The concrete and
            // shared labels come from the translation Resources class.
            string type = string.Format("<span>{0}: {1}</span><br/>", GALVENO.UI.StructModel.Libraries.Properties.Resources.Type,
                matBlockConverter.Convert(prestress, typeof(string), "Type", requiredCulture));
            buffer.AppendLine(type);

            string characteristic = string.Format("<span>{0}: {1},</span>", GALVENO.UI.StructModel.Libraries.Properties.Resources.SurfaceCharacteristic,
                matBlockConverter.Convert(prestress, typeof(string), "SurfaceCharacteristic", requiredCulture));
            buffer.AppendLine(characteristic);

            string relaxationClass = string.Format("<span>{0}: {1},</span>", GALVENO.UI.StructModel.Libraries.Properties.Resources.RelaxationClass,
                matBlockConverter.Convert(prestress, typeof(string), "RelaxationClass", requiredCulture));
            buffer.AppendLine(relaxationClass);

            // Surface characteristic, relaxation class and production form the third line, closed
            // by <br/>.
            string production = string.Format("<span>{0}: {1},</span><br/>", GALVENO.UI.StructModel.Libraries.Properties.Resources.Production,
                matBlockConverter.Convert(prestress, typeof(string), "Production", requiredCulture));
            buffer.AppendLine(production);

            string diagramType = string.Format("<span>{0}: {1},</span>", Resources.MaterialDictionary_DiagramType,
                matBlockConverter.Convert(prestress, typeof(string), "DiagramType", requiredCulture));
            buffer.AppendLine(diagramType);

            // The wire count goes straight into string.Format without a converter or provider, so
            // it follows the current culture rather than requiredCulture.
            string wires = string.Format("<span>{0}: {1}</span><br/>", Resources.MaterialDictionary_NumberOfWires,
                prestress.NumberOfWires);
            buffer.AppendLine(wires);

            // HtmlString keeps the assembled markup from being encoded again when it is rendered.
            otherParameters = new HtmlString(buffer.ToString());
        }
    }

    /// <summary>
    /// Only the name is HTML-encoded, since it is free text placed into markup.
    /// </summary>
    public string Name => WebUtility.HtmlEncode(mat.Name);

    public double Fpk { get; set; }

    public double Fp01k { get; set; }

    public HtmlString OtherParameters => otherParameters;

    public double E => mat.E;

    public double Poisson => mat.Poisson;

    public double UnitMass => mat.UnitMass;
}

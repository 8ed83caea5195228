/*
 * Builds the protocol table of recalculated column forces for second-order effects, with one row
 * for the y axis and one for the z axis. Each row is an HtmlTableResRecalcForcesColumnSiaVM that
 * takes the axial force, the moments and the eccentricities for its axis from a single
 * IResColumnForcesSia. Moments are turned into display strings inside the row with
 * BendMomentConverter, while the axial force and eccentricities stay numeric for the column
 * converters.
 */
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    using CI.Common.UnitConverters;
    using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using PrideZa.Translation;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    internal class HtmlTableResRecalcForcesColumnSiaVM
    {
        /// <summary>
        /// Passed to BendMomentConverter as its parameter, so y rows format moments as My and z
        /// rows as Mz.
        /// </summary>
        private string momentConstant;

        /// <summary>
        /// A null result fills every value with NaN, so the row's moment strings come out empty.
        /// </summary>
        internal HtmlTableResRecalcForcesColumnSiaVM(IResColumnForcesSia result, bool yDir)
        {
            if (result != null)
            {
                // The axial force does not depend on yDir, so both rows show the same N.
                N = result.TotalDesignForce.N;
                Md = yDir ? result.TotalDesignForce.My : result.TotalDesignForce.Mz;
                M1d = yDir ? result.LinearForce.My : result.LinearForce.Mz;
                // If this axis result is missing, this row shows zero for M0, M2, E0d and E2d,
                // not NaN, so those cells print a value.
                if ((yDir ? result.ResultDataY : result.ResultDataZ) == null)
                {
                    M0 = 0;
                    M2 = 0;
                    E0d = 0;
                    E2d = 0;
                }
                else
                {
                    M0 = yDir ? result.ResultDataY.M0 : result.ResultDataZ.M0;
                    M2 = yDir ? result.ResultDataY.M2 : result.ResultDataZ.M2;
                    E0d = yDir ? result.ResultDataY.Ecc0 : result.ResultDataZ.Ecc0;
                    E2d = yDir ? result.ResultDataY.Ecc2 : result.ResultDataZ.Ecc2;
                }

                // The eccentricity is crossed with the axis. For example, the y row takes EccZ
                // from the total and linear forces, and the z row takes EccY, which is why these
                // headers read z/y.
                Ed = yDir ? result.TotalDesignForce.EccZ : result.TotalDesignForce.EccY;
                E1d = yDir ? result.LinearForce.EccZ : result.LinearForce.EccY;
            }
            else
            {
                N = double.NaN;
                Md = double.NaN;
                M1d = double.NaN;
                M0 = double.NaN;
                M2 = double.NaN;
                Ed = double.NaN;
                E1d = double.NaN;
                E0d = double.NaN;
                E2d = double.NaN;
            }

            // This is set outside the null check, so it is defined even for a row built from a
            // null result.
            momentConstant = yDir ? "My" : "Mz";
        }

        internal string Axis { get; set; }

        internal double N { get; set; }

        internal double Md { get; set; }

        /// <summary>
        /// Gives an empty cell when Md is NaN. Otherwise it gives Md formatted with the axis moment
        /// name.
        /// </summary>
        internal string MdS
        {
            get
            {
                if (!double.IsNaN(Md))
                {
                    BendMomentConverter mC = new();
                    return (string)mC.Convert(Md, typeof(double), momentConstant, null);
                }

                return string.Empty;
            }
        }

        internal double M1d { get; set; }

        /// <summary>
        /// Same formatting rule as MdS, applied to the linear moment M1d.
        /// </summary>
        internal string M1dS
        {
            get
            {
                if (!double.IsNaN(M1d))
                {
                    BendMomentConverter mC = new();
                    return (string)mC.Convert(M1d, typeof(double), momentConstant, null);
                }

                return string.Empty;
            }
        }

        internal double M0 { get; set; }

        /// <summary>
        /// Same formatting rule as MdS, applied to M0, which is zero rather than NaN when the axis
        /// data is missing.
        /// </summary>
        internal string M0S
        {
            get
            {
                if (!double.IsNaN(M0))
                {
                    BendMomentConverter mC = new();
                    return (string)mC.Convert(M0, typeof(double), momentConstant, null);
                }

                return string.Empty;
            }
        }

        internal double M2 { get; set; }

        /// <summary>
        /// Same formatting rule as MdS, applied to the second-order moment M2.
        /// </summary>
        internal string M2S
        {
            get
            {
                if (!double.IsNaN(M2))
                {
                    BendMomentConverter mC = new();
                    return (string)mC.Convert(M2, typeof(double), momentConstant, null);
                }

                return string.Empty;
            }
        }

        internal double Ed { get; set; }

        internal double E1d { get; set; }

        internal double E0d { get; set; }

        internal double E2d { get; set; }
    }

    public class HtmlTableResRecalcForcesColumnSia : HtmlTable
    {
        private IResColumnForcesSia results;

        public HtmlTableResRecalcForcesColumnSia(IResColumnForcesSia results, ResourceDictionary resources)
            : base(resources)
        {
            this.results = results;
        }

        public override SimpleTable Table()
        {
            // The column keys match the row class property names. The moment columns point at the
            // preformatted string properties and are right-aligned, while N gets ForceConverter
            // with parameter "N" and the eccentricities get PLConverter.
            List<TableColumnDefinition> columns = new()
            {
                new TableColumnDefinition("Axis", Resources.DictionaryConcreteResultsString_RecalculationAxis, null, Resources.DictionaryConcreteResultsString_biaxialExplanation),
                new TableColumnDefinition("N", ProtocolHelpersCs.WriteSubscriptValue("N", "d"), new ForceConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlNedExplanation) { ConverterParameter = "N" },
                new TableColumnDefinition("MdS", ProtocolHelpersCs.WriteSubscriptValue("M", "d,y/z"), null, new BendMomentConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlMedExplanation) { HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("M1dS", ProtocolHelpersCs.WriteSubscriptValue("M", "1d,y/z"), null, new BendMomentConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlM0Explanation) { HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("M0S", ProtocolHelpersCs.WriteSubscriptValue("M", "0d,y/z"), null, new BendMomentConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlMiExplanation) { HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("M2S", ProtocolHelpersCs.WriteSubscriptValue("M", "2d,y/z"), null, new BendMomentConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlM2Explanation) { HorizontalAlignment = HorizontalAlignment.Right },
                new TableColumnDefinition("Ed", ProtocolHelpersCs.WriteSubscriptValue("e", "d,z/y"), new PLConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlEedExplanation),
                new TableColumnDefinition("E1d", ProtocolHelpersCs.WriteSubscriptValue("e", "1d,z/y"), new PLConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlE0Explanation),
                new TableColumnDefinition("E0d", ProtocolHelpersCs.WriteSubscriptValue("e", "0d,z/y"), new PLConverter(), Resources.DictionaryConcreteResultsSiaString_SecondOrderEffectle0dExplSia),
                new TableColumnDefinition("E2d", ProtocolHelpersCs.WriteSubscriptValue("e", "2d,z/y"), new PLConverter(), Resources.DictionaryConcreteResultsString_SecondOrderEffectlE2Explanation),
            };

            // Both rows come from the same results object, and the flag selects the y or z
            // components. Results are not null-checked here, because the row class handles null.
            List<HtmlTableResRecalcForcesColumnSiaVM> m_Lst = new()
            {
                new HtmlTableResRecalcForcesColumnSiaVM(results, true) { Axis = $"y"},
                new HtmlTableResRecalcForcesColumnSiaVM(results, false) { Axis = $"z"},
            };

            return new SimpleTable(m_Lst, columns);
        }
    }
}

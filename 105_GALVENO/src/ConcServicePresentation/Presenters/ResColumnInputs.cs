/*
 * Builds the input tables of a column second-order effect result as SimpleTable objects for an
 * HTML protocol. Each HtmlTable subclass stores a flag that chooses main axes or y/z axes, plus
 * the result. Its Table method pairs a list of column definitions with row objects, and each
 * column key names a property on the row type. Two-row tables wrap the per-direction results in
 * small view-model classes, which copy the values and fall back to NaN when a result lacks the
 * expected interface. Single-row tables pass one per-direction result itself as the row.
 */
using System;
using System.Collections.Generic;
using System.Text;

using GALVENO.UI.Common.HtmlProtocol;
using System.Windows;
using GALVENO.Results.Checks;
using GALVENO.Results;
using GALVENO.UI.Common.HtmlProtocol.Helpers;

using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;



namespace GALVENO.ConcServicePresentation.Presenters
{
    #region Resistance of the Structure Table
    /// <summary>
    /// Single-row table of section and material inputs (A c, A s, ω, φ, ε yd), read directly from
    /// one direction of the result.
    /// </summary>
    public class HtmlTableResColumnInputsCurvatureThird : HtmlTable
    {
        /// <summary>
        /// Source result; Table reads only one of its per-direction entries.
        /// </summary>
        private IResSecondOrderEffectEc2 results;
        /// <summary>
        /// True selects ResultData1, the main axes; false selects ResultDataY.
        /// </summary>
        private bool mainAxes;
        public HtmlTableResColumnInputsCurvatureThird(bool mainAxes, IResSecondOrderEffectEc2 results, ResourceDictionary resources) : base(resources)
        {
            this.mainAxes = mainAxes;
            this.results = results;
        }

        /// <summary>
        /// Column keys such as "Ac" or "Epsyd" must match property names of
        /// IResSecondOrderEffectOneDirEc2, because the row object is that interface itself. Each
        /// converter formats the values of its own column.
        /// </summary>
        public override SimpleTable Table()
        {
            List<TableColumnDefinition> tableColumn = new List<TableColumnDefinition>()
            {
                #region VM
                new TableColumnDefinition("Ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"), new PLLConverter()),
                new TableColumnDefinition("As", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new PLLConverter()),
                new TableColumnDefinition("Omega", "ω", new CoeffConverter()),
                new TableColumnDefinition("PhiInf", "φ", new CoeffConverter()),
                new TableColumnDefinition("Epsyd", ProtocolHelpersCs.WriteSubscriptValue("ε", "yd"), new StrainConverter())
                #endregion
            };
            // Exactly one row is produced: ResultData1 when mainAxes is set, otherwise
            // ResultDataY. The second direction does not appear in this table.
            return new SimpleTable(new List<IResSecondOrderEffectOneDirEc2>() { mainAxes ? results.ResultData1 : results.ResultDataY }, tableColumn);
        }
    }
    #endregion

    #region Resistance of the Structure Table
    /// <summary>
    /// Row model for the nominal stiffness table. There is one instance per direction, and the
    /// caller sets Axis through an object initializer.
    /// </summary>
    class HtmlTableResColumnInputsFirstVM
    {
        /// <summary>
        /// Accepts the general result type, so a direction result that is not an
        /// IResNominalStiffnessEc2 still yields a row filled with NaN.
        /// </summary>
        internal HtmlTableResColumnInputsFirstVM(IResultCheckBase result)
        {
            if (result is IResNominalStiffnessEc2)
            {
                IResNominalStiffnessEc2 res = result as IResNominalStiffnessEc2;
                this.Kc = res.Kc;
                this.Ic = res.Ic;
                this.PhiEf = ((IResSlendernessEc2)res).PhiEf;
                this.Is = res.Is;
                this.K2 = res.K2;
                this.EI = res.EI;
                this.Nb = res.Nb;
                this.C0 = res.C0;
                this.Beta = res.Beta;
            }
            else
            {
                // NaN marks every value as unavailable, so the row still supplies each column of
                // the table.
                this.Kc = double.NaN;
                this.Ic = double.NaN;
                this.PhiEf = double.NaN;
                this.Is = double.NaN;
                this.K2 = double.NaN;
                this.EI = double.NaN;
                this.Nb = double.NaN;
                this.C0 = double.NaN;
                this.Beta = double.NaN;
            }
        }

        /// <summary>
        /// Row label, for example "y┴" or "u┴"; the constructor does not assign it.
        /// </summary>
        internal string Axis { get; set; }
        internal double Kc { get; set; }
        internal double Ic { get; set; }
        internal double PhiEf { get; set; }
        internal double Is { get; set; }
        internal double K2 { get; set; }
        internal double EI { get; set; }
        internal double Nb { get; set; }
        internal double C0 { get; set; }
        internal double Beta { get; set; }
    }


    /// <summary>
    /// Two-row table of nominal stiffness inputs, one row per direction.
    /// </summary>
    public class HtmlTableResColumnInputsFirst : HtmlTable
    {
        private IResSecondOrderEffectEc2 results;
        private bool mainAxes;
        public HtmlTableResColumnInputsFirst(bool mainAxes, IResSecondOrderEffectEc2 results, ResourceDictionary resources) : base(resources)
        {
            this.mainAxes = mainAxes;
            this.results = results;
        }

        /// <summary>
        /// Picks the two direction results and their row labels, builds the columns, then wraps
        /// each result in an HtmlTableResColumnInputsFirstVM.
        /// </summary>
        public override SimpleTable Table()
        {
            IResSecondOrderEffectOneDirEc2 resY = this.results.ResultDataY;
            IResSecondOrderEffectOneDirEc2 resZ = this.results.ResultDataZ;
            string axisY = "y┴";
            string axisZ = "z┴";
            // Example: with mainAxes true the rows read ResultData1 labelled "u┴" and ResultData2
            // labelled "v┴". With false they read ResultDataY labelled "y┴" and ResultDataZ
            // labelled "z┴". The local names resY and resZ stay the same in both cases.
            if (mainAxes)
            {
                resY = this.results.ResultData1;
                resZ = this.results.ResultData2;
                axisY = "u┴";
                axisZ = "v┴";
            }

            // The Axis column has no converter and carries an explanation text chosen by mainAxes.
            // The remaining keys match the property names of HtmlTableResColumnInputsFirstVM.
            List<TableColumnDefinition> tableColumn = new List<TableColumnDefinition>()
            {
                #region VM
                new TableColumnDefinition("Axis", PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculationAxis, null, !mainAxes ?PrideZa.Translation.Resources.DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanationMainAxes, true),
                new TableColumnDefinition("Kc", ProtocolHelpersCs.WriteSubscriptValue("K", "c"),  new  CoeffConverter()),
                new TableColumnDefinition("Ic", ProtocolHelpersCs.WriteSubscriptValue("I", "c"),  new  PLLLLConverter()),
                new TableColumnDefinition("PhiEf", ProtocolHelpersCs.WriteSubscriptValue("φ", "eff"),  new  CoeffConverter()),
                new TableColumnDefinition("Is", ProtocolHelpersCs.WriteSubscriptValue("I", "S"),  new  PLLLLConverter()),
                new TableColumnDefinition("K2", ProtocolHelpersCs.WriteSubscriptValue("k", "2"),  new  CoeffConverter()),
                new TableColumnDefinition("EI", "EI",  new  BendingStiffnessConverter()),
                new TableColumnDefinition("Nb", ProtocolHelpersCs.WriteSubscriptValue("N", "B"),  new  ForceConverter()),
                new TableColumnDefinition("C0", ProtocolHelpersCs.WriteSubscriptValue("c", "0"),  new  CoeffConverter()),
                new TableColumnDefinition("Beta", "β",  new  CoeffConverter())
                #endregion
            };
            // Row order is fixed: the first direction comes before the second.
            return new SimpleTable(new List<HtmlTableResColumnInputsFirstVM>() {
                new HtmlTableResColumnInputsFirstVM(resY){Axis=axisY},
                 new HtmlTableResColumnInputsFirstVM(resZ){Axis=axisZ }
            }, tableColumn);
        }
    }
    #endregion

    #region Geometry Table
    /// <summary>
    /// Row model for the geometric imperfection and end moment table, one instance per direction.
    /// The caller passes in the moment axis name used for formatting.
    /// </summary>
    class HtmlTableResColumnInputsSecondVM
    {
        /// <summary>
        /// Converter parameter for the moment strings; HtmlTableResColumnInputsSecond passes "My"
        /// for the first row and "Mz" for the second.
        /// </summary>
        private string momentConstant;
        internal HtmlTableResColumnInputsSecondVM(IResultCheckBase result, string momentConstant)
        {
            this.momentConstant = momentConstant;
            // Thetai, AlphaM and AlphaH come from IResGeomImperfectionEc2OneDir. Rm, M01 and M02
            // are copied only when the result also implements IResSlendernessEc2.
            if (result is IResGeomImperfectionEc2OneDir)
            {
                IResGeomImperfectionEc2OneDir res = result as IResGeomImperfectionEc2OneDir;
                this.Thetai = res.Thetai;
                this.AlphaM = res.AlphaM;
                this.AlphaH = res.AlphaH;
                if (result is IResSlendernessEc2)
                {
                    IResSlendernessEc2 res1 = result as IResSlendernessEc2;
                    this.Rm = res1.Rm;
                    this.M01 = res1.M01;
                    this.M02 = res1.M02;
                }
            }
            else
            {
                // A result without imperfection data gets NaN for all six values, and the string
                // properties below turn those into empty text.
                this.Thetai = double.NaN;
                this.AlphaM = double.NaN;
                this.AlphaH = double.NaN;
                this.Rm = double.NaN;
                this.M01 = double.NaN;
                this.M02 = double.NaN;

            }
        }

        internal string Axis { get; set; }
        internal double Thetai { get; set; }
        internal double AlphaM { get; set; }
        internal double AlphaH { get; set; }
        internal double Rm { get; set; }
        internal double M01 { get; set; }

        /// <summary>
        /// Formatted M01 for the table. NaN yields an empty string; otherwise BendMomentConverter
        /// converts the value with momentConstant as its parameter, and the result is cast to
        /// string.
        /// </summary>
        internal string M01S
        {
            get
            {
                if (!double.IsNaN(M01))
                    return (string)new BendMomentConverter().Convert(M01, typeof(double), this.momentConstant, null);
                return string.Empty;
            }
        }

        internal double M02 { get; set; }
        /// <summary>
        /// Same rule as M01S, applied to M02.
        /// </summary>
        internal string M02S
        {
            get
            {
                if (!double.IsNaN(M02))
                    return (string)new BendMomentConverter().Convert(M02, typeof(double), this.momentConstant, null);
                return string.Empty;
            }
        }
    }



    /// <summary>
    /// Two-row table per direction, holding the imperfection coefficients, ρ m and the end moments
    /// M01 and M02.
    /// </summary>
    public class HtmlTableResColumnInputsSecond : HtmlTable
    {
        private IResSecondOrderEffectEc2 results;
        private bool mainAxes;
        public HtmlTableResColumnInputsSecond(bool mainAxes, IResSecondOrderEffectEc2 results, ResourceDictionary resources) : base(resources)
        {
            this.mainAxes = mainAxes;
            this.results = results;
        }

        /// <summary>
        /// Direction and label selection matches HtmlTableResColumnInputsFirst.Table; only the row
        /// type and the columns differ.
        /// </summary>
        public override SimpleTable Table()
        {
            IResSecondOrderEffectOneDirEc2 resY = this.results.ResultDataY;
            IResSecondOrderEffectOneDirEc2 resZ = this.results.ResultDataZ;
            string axisY = "y┴";
            string axisZ = "z┴";
            if (mainAxes)
            {
                resY = this.results.ResultData1;
                resZ = this.results.ResultData2;
                axisY = "u┴";
                axisZ = "v┴";
            }

            // The moment columns bind to M01S and M02S, the strings already formatted per axis by
            // the row model, and are right-aligned. The other keys bind to doubles formatted by
            // their converters.
            List<TableColumnDefinition> tableColumn = new List<TableColumnDefinition>()
            {
                #region VM
                new TableColumnDefinition("Axis", PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculationAxis, null, !mainAxes ? PrideZa.Translation.Resources.DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanation : PrideZa.Translation.Resources.DictionaryConcreteResultsString_SecondOrderEffectYZaxisExplanationMainAxes, true),
                new TableColumnDefinition("Thetai", ProtocolHelpersCs.WriteSubscriptValue("θ", "i"), new CoeffConverter()),
                new TableColumnDefinition("AlphaM", ProtocolHelpersCs.WriteSubscriptValue("α", "m"), new CoeffConverter()),
                new TableColumnDefinition("AlphaH", ProtocolHelpersCs.WriteSubscriptValue("α", "h"), new CoeffConverter()),
                new TableColumnDefinition("Rm", ProtocolHelpersCs.WriteSubscriptValue("ρ", "m"), new CoeffConverter()),
                new TableColumnDefinition("M01S", ProtocolHelpersCs.WriteSubscriptValue("M", "01"), null, new BendMomentConverter(), string.Empty) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right},
                new TableColumnDefinition("M02S", ProtocolHelpersCs.WriteSubscriptValue("M", "02"), null, new BendMomentConverter(), string.Empty) { HorizontalAlignment = System.Windows.HorizontalAlignment.Right}
                #endregion
            };
            // The first row formats moments with "My" and the second with "Mz", in both axis
            // modes.
            return new SimpleTable(new List<HtmlTableResColumnInputsSecondVM>() {
                new HtmlTableResColumnInputsSecondVM(resY,"My") { Axis = axisY},
                 new HtmlTableResColumnInputsSecondVM(resZ,"Mz") {Axis=axisZ }
            }, tableColumn);
        }

    }
    #endregion

    #region Solution Table
    /// <summary>
    /// Single-row table of areas and stiffness-related coefficients (k 1, K s, E cd, ω, φ), read
    /// directly from one direction of the result.
    /// </summary>
    public class HtmlTableResColumnInputsThird : HtmlTable
    {
        private IResSecondOrderEffectEc2 results;
        private bool mainAxes;
        public HtmlTableResColumnInputsThird(bool mainAxes, IResSecondOrderEffectEc2 results, ResourceDictionary resources) : base(resources)
        {
            this.mainAxes = mainAxes;
            this.results = results;
        }

        /// <summary>
        /// As in HtmlTableResColumnInputsCurvatureThird, the keys must match property names of
        /// IResSecondOrderEffectOneDirEc2. The key "Ecdeff" appears under the heading E cd and uses
        /// a stress converter.
        /// </summary>
        public override SimpleTable Table()
        {
            List<TableColumnDefinition> tableColumn = new List<TableColumnDefinition>()
            {
                #region VM
                new TableColumnDefinition("Ac", ProtocolHelpersCs.WriteSubscriptValue("A", "c"),   new PLLConverter()),
                new TableColumnDefinition("As", ProtocolHelpersCs.WriteSubscriptValue("A", "s"), new PLLConverter()),
                new TableColumnDefinition("K1", ProtocolHelpersCs.WriteSubscriptValue("k", "1"), new CoeffConverter()),
                new TableColumnDefinition("Ks", ProtocolHelpersCs.WriteSubscriptValue("K", "s"),  new CoeffConverter()),
                new TableColumnDefinition("Ecdeff", ProtocolHelpersCs.WriteSubscriptValue("E", "cd"),  new StressConverter()),
                new TableColumnDefinition("Omega", "ω",  new CoeffConverter()),
                new TableColumnDefinition("PhiInf", "φ", new CoeffConverter())
                #endregion
            };
            // Shows only ResultData1 or ResultDataY, chosen by mainAxes.
            return new SimpleTable(new List<IResSecondOrderEffectOneDirEc2>() {mainAxes? results.ResultData1 : results.ResultDataY}, tableColumn);
        }
    }
    #endregion

    /// <summary>
    /// Row model for the design force, moments and eccentricities of one direction, with string
    /// forms of the moments for display. It uses momentConstant the same way as
    /// HtmlTableResColumnInputsSecondVM.
    /// </summary>
    internal class ResSecondOrderEffectOneDirEc2VM
    {
        private string momentConstant;
        internal ResSecondOrderEffectOneDirEc2VM(IResultCheckBase result, string momentConstant)
        {
            this.momentConstant = momentConstant;
            // Ned, Med, M2 and the eccentricities come from IResSecondOrderEffectOneDirEc2. Med1,
            // Mi and M0ed are read only if the result also implements
            // IResGeomImperfectionEc2OneDir; otherwise they are NaN.
            if (result is IResSecondOrderEffectOneDirEc2)
            {
                IResSecondOrderEffectOneDirEc2 res = result as IResSecondOrderEffectOneDirEc2;
                this.Ned = res.Ned;
                this.Med = res.Med;
                this.Med1 = result is IResGeomImperfectionEc2OneDir ? (result as IResGeomImperfectionEc2OneDir).Med1 : double.NaN;
                this.Mi = result is IResGeomImperfectionEc2OneDir ? (result as IResGeomImperfectionEc2OneDir).Mi : double.NaN;
                this.M0ed = result is IResGeomImperfectionEc2OneDir ? (result as IResGeomImperfectionEc2OneDir).M0ed : double.NaN;
                this.M2 = res.M2;
                this.Ecc11 = res.Ecc11;
                this.Ecci = res.Ecci;
                this.EccTot1i= res.EccTot1i;
                this.Ecc2 = res.Ecc2;
                this.EccTot = res.EccTot;
            }
            else
            {
                // A result of any other type gets NaN for all eleven values, so every moment
                // string below comes out empty.
                this.Ned = double.NaN;
                this.Med = double.NaN;
                this.Med1 = double.NaN;
                this.Mi = double.NaN;
                this.M0ed = double.NaN;
                this.M2 = double.NaN;
                this.Ecc11 = double.NaN;
                this.Ecci = double.NaN;
                this.EccTot1i = double.NaN;
                this.Ecc2 = double.NaN;
                this.EccTot = double.NaN;
            }
        }

        internal string Axis { get; set; }
        internal double Ned { get; set; }
        internal double Med { get; set; }
        /// <summary>
        /// Each moment string property (MedS, Med1S, M0edS, MiS, M2S) works the same way. It
        /// returns an empty string for NaN, and otherwise the BendMomentConverter output for the
        /// value with momentConstant as parameter.
        /// </summary>
        internal string MedS
        {
            get
            {
                if (!double.IsNaN(Med))
                    return (string)new BendMomentConverter().Convert(Med, typeof(double), this.momentConstant, null);
                return string.Empty;
            }
        }
        internal double Med1 { get; set; }
        internal string Med1S
        {
            get
            {
                if (!double.IsNaN(Med1))
                    return (string)new BendMomentConverter().Convert(Med1, typeof(double), this.momentConstant, null);
                return string.Empty;
            }
        }
        internal double M0ed { get; set; }
        internal string M0edS
        {
            get
            {
                if (!double.IsNaN(M0ed))
                    return (string)new BendMomentConverter().Convert(M0ed, typeof(double), this.momentConstant, null);
                return string.Empty;
            }
        }
        internal double Mi { get; set; }
        internal string MiS
        {
            get
            {
                if (!double.IsNaN(Mi))
                    return (string)new BendMomentConverter().Convert(Mi, typeof(double), this.momentConstant, null);
                return string.Empty;
            }
        }
        internal double M2 { get; set; }
        internal string M2S
        {
            get
            {
                if (!double.IsNaN(M2))
                    return (string)new BendMomentConverter().Convert(M2, typeof(double), this.momentConstant, null);
                return string.Empty;
            }
        }
        /// <summary>
        /// The eccentricities have no string form here and stay as raw doubles.
        /// </summary>
        internal double Ecc11 { get; set; }
        internal double Ecci { get; set; }
        internal double EccTot1i { get; set; }
        internal double Ecc2 { get; set; }
        internal double EccTot { get; set; }
    }



}

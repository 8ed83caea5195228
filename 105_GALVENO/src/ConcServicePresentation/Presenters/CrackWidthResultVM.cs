using System.Windows;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Analysis;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Shared row object whose property names the summary tables reuse for their common columns.
    /// </summary>
    public class CrackWidthResultVM
    {
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

        public CrackWidthResultVM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public CombinationType CombiType => resSLSCrackWidthOneCombiEC2.CombiType;

        public double N => resSLSCrackWidthOneCombiEC2.Fd.N;

        public double My => resSLSCrackWidthOneCombiEC2.Fd.My;

        public double Mz => resSLSCrackWidthOneCombiEC2.Fd.Mz;

        /// <summary>
        /// The display text depends on the check type, so value and type go together to the
        /// multi-value converter; a non-string result becomes null through the as cast.
        /// </summary>
        public string ResultValue => new CheckResultValueCrackWidthConvertor().Convert(new object[] 
        { resSLSCrackWidthOneCombiEC2.TypeCheck, resSLSCrackWidthOneCombiEC2.ResultValue }, null, null, null) as string;

        /// <summary>
        /// The limit is formatted by the same converter as the value so both look alike.
        /// </summary>
        public string LimResultValue => new CheckResultValueCrackWidthConvertor().Convert(new object[] 
        { resSLSCrackWidthOneCombiEC2.TypeCheck, resSLSCrackWidthOneCombiEC2.LimResultValue }, null, null, null) as string;

        public double CheckValue => resSLSCrackWidthOneCombiEC2.CheckValue;

        public double LimitCheckValue => resSLSCrackWidthOneCombiEC2.LimitCheckValue;

        /// <summary>
        /// Private, so table columns cannot bind to it by name.
        /// </summary>
        private string CrackedCrossSection => new CheckTypeCrackWidthConvertor().Convert(new object[] 
        { resSLSCrackWidthOneCombiEC2.TypeCheck, resSLSCrackWidthOneCombiEC2.CrackedCrossSection }, null, null, null) as string;

        public GALVENO.Results.Checks.CheckResult Result => resSLSCrackWidthOneCombiEC2.Result;
    }

    /// <summary>
    /// Row object for the detail values of the crack spacing calculation, passed through as stored.
    /// </summary>
    public class CrackWidthSrMax_7_11VM
    {
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

        public CrackWidthSrMax_7_11VM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }
        
        public double Xu => resSLSCrackWidthOneCombiEC2.Xu;

        public double Hceff => resSLSCrackWidthOneCombiEC2.Hceff;

        public double D => resSLSCrackWidthOneCombiEC2.D;

        public double Aceff => resSLSCrackWidthOneCombiEC2.Aceff;

        public double Aseff => resSLSCrackWidthOneCombiEC2.Aseff;

        /// <summary>
        /// Reads Ap_ from the result but is exposed as Apeff.
        /// </summary>
        public double Apeff => resSLSCrackWidthOneCombiEC2.Ap_;

        public double Ros_eff => resSLSCrackWidthOneCombiEC2.Ros_eff;
        
        public double Kt => resSLSCrackWidthOneCombiEC2.Kt;

        public double EpssmMinusEpscm => resSLSCrackWidthOneCombiEC2.EpssmMinusEpscm;

        public double K1 => resSLSCrackWidthOneCombiEC2.K1;

        public double K2 => resSLSCrackWidthOneCombiEC2.K2;

        public double K3 => resSLSCrackWidthOneCombiEC2.K3;

        public double K4 => resSLSCrackWidthOneCombiEC2.K4;

        public double C => resSLSCrackWidthOneCombiEC2.C;

        public double Eps1 => resSLSCrackWidthOneCombiEC2.Eps1;

        public double Eps2 => resSLSCrackWidthOneCombiEC2.Eps2;

        public double Sr_max => resSLSCrackWidthOneCombiEC2.Sr_max;
        
        public double Fi => resSLSCrackWidthOneCombiEC2.Fi;   

        public double Sigmas_max => resSLSCrackWidthOneCombiEC2.Sigmas_max;
    }

    /// <summary>
    /// Row object for the shorter crack spacing variant, holding only the values that variant
    /// reports.
    /// </summary>
    public class CrackWidthSrMax_7_14VM
    {
        private ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2;

        public CrackWidthSrMax_7_14VM(ResSLSCrackWidthOneCombiEC2 resSLSCrackWidthOneCombiEC2)
        {
            this.resSLSCrackWidthOneCombiEC2 = resSLSCrackWidthOneCombiEC2;
        }

        public double Xu => resSLSCrackWidthOneCombiEC2.Xu;

        public double D => resSLSCrackWidthOneCombiEC2.D;

        public double EpssmMinusEpscm => resSLSCrackWidthOneCombiEC2.EpssmMinusEpscm;

        public double Sr_max => resSLSCrackWidthOneCombiEC2.Sr_max;

        public double Sigmas_max => resSLSCrackWidthOneCombiEC2.Sigmas_max;

        public double Kt => resSLSCrackWidthOneCombiEC2.Kt;
    }
}

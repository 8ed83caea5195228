/*
 * Presents the overall stress-limitation result for one check type as a single summary row,
 * instead of showing one combination. Every getter reads the stored result when it is called. The
 * check-type text and the component label come from converters built on each call. Stress, limit,
 * check value, limit check value and result pass straight through.
 */
using System;
using System.Linq;
using System.Text;
using GALVENO.Services.Setup;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using S = GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class SummaryStressLimitationVM
    {
        private ResSLSStressLimitationEC2 resSLSStressLimitationEC2;
        private NationalAnnexCode annexCode;

        public SummaryStressLimitationVM(ResSLSStressLimitationEC2 resSLSStressLimitationEC2, NationalAnnexCode annexCode)
        {
            this.resSLSStressLimitationEC2 = resSLSStressLimitationEC2;
            this.annexCode = annexCode;
        }

        public string TypeOfCheck
        {
            get { return new S.MultiStressLimitationEC2ChekTypeConvertor().Convert(new object[] { resSLSStressLimitationEC2.TypeCheck, resSLSStressLimitationEC2.CombiType, annexCode }, null, null, null) as string; }
        }

        public TypeSLSLimitStressCheck ComponentType
        {
            // Exposes the raw check-type enum alongside the formatted TypeOfCheck text.
            get { return resSLSStressLimitationEC2.TypeCheck; }
        }

        public string ComponentIndex
        {
            get
            {
                // Builds the component label from the extremes, the result's Index and its
                // ComponentIndex; the string passed as the parameter differs from the one the
                // decisive-fiber table uses.
                return new S.AddPhaseToOutputConveter().Convert(
                    new object[] {
                        resSLSStressLimitationEC2.Extremes,
                        resSLSStressLimitationEC2.Index,
                        resSLSStressLimitationEC2.ComponentIndex
                    },
                    null, "CommonValueStressLimitationSummaryTable", null) as string;
            }
        }

        public double Stress
        {
            get { return resSLSStressLimitationEC2.Stress; }
        }

        public double LimitStress
        {
            get { return resSLSStressLimitationEC2.LimitStress; }
        }

        public double CheckValue
        {
            get { return resSLSStressLimitationEC2.CheckValue; }
        }

        /// <summary>
        /// Unlike the per-combination views, the summary also carries a limit for the check value.
        /// </summary>
        public double LimitCheckValue
        {
            get { return resSLSStressLimitationEC2.LimitCheckValue; }
        }

        public GALVENO.Results.Checks.CheckResult Result { get { return resSLSStressLimitationEC2.Result; } }
    }
}

/*
 * Presents one combination's stress-limitation result at its reinforcement extreme point as one
 * row of a results table. Getters read the stored result on each access, so nothing is cached. The
 * check-type text comes from a converter built on each call from the check type, combination type
 * and annex code. The forces come from the combination's design forces. Point index, coordinates,
 * stress, limit, check value and result all come from ReinforcementExtremePoint.
 */
using System;
using System.Text;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Services.Setup;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class ReinforcementStressLimitationResultVM
    {
        private ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2;
        private NationalAnnexCode annexCode;

        public ReinforcementStressLimitationResultVM(ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2, NationalAnnexCode annexCode)
        {
            this.resSLSStressLimitationOneCombiEC2 = resSLSStressLimitationOneCombiEC2;
            this.annexCode = annexCode;
        }

        public string TypeOfCheck
        {
            get { return new MultiStressLimitationEC2ChekTypeConvertor().Convert(new object[] { resSLSStressLimitationOneCombiEC2.TypeCheck, resSLSStressLimitationOneCombiEC2.CombiType, annexCode }, null, null, null) as string; }
        }

        public int PointIndex
        {
            // The index is returned as a plain number, without the converter-based formatting that
            // the concrete fiber and summary views apply.
            get { return resSLSStressLimitationOneCombiEC2.ReinforcementExtremePoint.PointIndex; }
        }

        public double Y
        {
            // Y is read from the point's X and Z from its Y.
            get { return resSLSStressLimitationOneCombiEC2.ReinforcementExtremePoint.Point2D.X; }
        }

        public double Z
        {
            get { return resSLSStressLimitationOneCombiEC2.ReinforcementExtremePoint.Point2D.Y; }
        }

        public double N
        {
            get { return resSLSStressLimitationOneCombiEC2.Fd.N; }
        }

        public double My
        {
            get { return resSLSStressLimitationOneCombiEC2.Fd.My; }
        }

        public double Mz
        {
            get { return resSLSStressLimitationOneCombiEC2.Fd.Mz; }
        }

        public double Stress
        {
            get { return resSLSStressLimitationOneCombiEC2.ReinforcementExtremePoint.Stress; }
        }

        public double LimStress
        {
            get { return resSLSStressLimitationOneCombiEC2.ReinforcementExtremePoint.LimStress; }
        }

        public double CheckValue
        {
            get { return resSLSStressLimitationOneCombiEC2.ReinforcementExtremePoint.CheckValue; }
        }

        /// <summary>
        /// The check result is taken from the reinforcement point, not from the combination as a
        /// whole.
        /// </summary>
        public GALVENO.Results.Checks.CheckResult Result { get { return resSLSStressLimitationOneCombiEC2.ReinforcementExtremePoint.Result; } }
    }
}

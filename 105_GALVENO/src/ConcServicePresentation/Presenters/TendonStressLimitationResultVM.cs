/*
 * Presents one combination's stress-limitation result at its tendon extreme point as one row of a
 * results table. It follows the same pattern as the reinforcement view. Values are read from the
 * stored result at every access, the check-type text comes from a converter built on each call,
 * and the forces come from the combination's design forces. Point index, coordinates, stress,
 * limit, check value and result all come from TendonExtremePoint.
 */
using System;
using System.Text;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Services.Setup;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class TendonStressLimitationResultVM
    {
        private ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2;
        private NationalAnnexCode annexCode;

        public TendonStressLimitationResultVM(ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2, NationalAnnexCode annexCode)
        {
            // The two assignments are independent of each other, so their order does not matter.
            this.annexCode = annexCode;
            this.resSLSStressLimitationOneCombiEC2 = resSLSStressLimitationOneCombiEC2;
        }

        public string TypeOfCheck 
        {
            get 
            {
                return new MultiStressLimitationEC2ChekTypeConvertor().Convert(
                    new object[] { resSLSStressLimitationOneCombiEC2.TypeCheck, resSLSStressLimitationOneCombiEC2.CombiType, annexCode }, null, null, null) as string;
            }
        }

        public int PointIndex
        {
            get { return resSLSStressLimitationOneCombiEC2.TendonExtremePoint.PointIndex; }
        }

        public double Y
        {
            // Y is read from the point's X and Z from its Y, as in the other views.
            get { return resSLSStressLimitationOneCombiEC2.TendonExtremePoint.Point2D.X; }
        }

        public double Z
        {
            get { return resSLSStressLimitationOneCombiEC2.TendonExtremePoint.Point2D.Y; }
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
            get { return resSLSStressLimitationOneCombiEC2.TendonExtremePoint.Stress; }
        }

        public double LimStress
        {
            get { return resSLSStressLimitationOneCombiEC2.TendonExtremePoint.LimStress; }
        }

        public double CheckValue
        {
            get { return resSLSStressLimitationOneCombiEC2.TendonExtremePoint.CheckValue; }
        }

        /// <summary>
        /// The check result belongs to the tendon point, not to the whole combination.
        /// </summary>
        public GALVENO.Results.Checks.CheckResult Result { get { return resSLSStressLimitationOneCombiEC2.TendonExtremePoint.Result; } }
    }
}

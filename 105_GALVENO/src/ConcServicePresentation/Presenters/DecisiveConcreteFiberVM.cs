/*
 * Presents one combination's stress-limitation result at its decisive concrete fiber as properties
 * ready for display. The constructor stores the result and the national annex code. Every getter
 * reads from that stored result when it is called, so nothing is cached and later changes to the
 * result appear on the next read. The text columns go through converters that are built on each
 * call, and the numeric columns pass raw values on. Forces come from the combination's design
 * forces, while stress, limit and check value come from the decisive fiber.
 */
using System;
using System.Text;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Services.Setup;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class DecisiveConcreteFiberVM
    {
        private ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2;
        private NationalAnnexCode annexCode;

        public DecisiveConcreteFiberVM(ResSLSStressLimitationOneCombiEC2 resSLSStressLimitationOneCombiEC2, NationalAnnexCode annexCode)
        {
            this.resSLSStressLimitationOneCombiEC2 = resSLSStressLimitationOneCombiEC2;
            this.annexCode = annexCode;
        }

        public string TypeOfCheck 
        {
            get 
            {
                // Passes check type, combination type and annex code as the value array, with no
                // target type, parameter or culture; the as cast gives null if the converter
                // returns anything but a string.
                return new MultiStressLimitationEC2ChekTypeConvertor().Convert(
                    new object[] { resSLSStressLimitationOneCombiEC2.TypeCheck, resSLSStressLimitationOneCombiEC2.CombiType, annexCode }, null, null, null) as string;
            }
        }

        public string ConcreteFiber
        {
            get 
            {
                // Builds the fiber label from the extremes, the fiber's point index and the index
                // of the component that holds the extreme point; the string argument is the
                // converter parameter and differs from the one the summary view passes.
                return new AddPhaseToOutputConveter().Convert(
                    new object[] {
                        resSLSStressLimitationOneCombiEC2.Extremes,
                        resSLSStressLimitationOneCombiEC2.DecisiveConcreteFiber.PointIndex,
                        resSLSStressLimitationOneCombiEC2.CheckComponentWithExtremePoint.Index
                    },
                    null, "CommonValueStressLimitationDecissiveFiberTable", null) as string; 
            }
        }

        public double Y
        {
            // The section's Y coordinate is read from the point's X; Z below is read from its Y.
            get { return resSLSStressLimitationOneCombiEC2.DecisiveConcreteFiber.Point2D.X; }
        }

        public double Z
        {
            get { return resSLSStressLimitationOneCombiEC2.DecisiveConcreteFiber.Point2D.Y; }
        }

        public double N
        {
            // Forces belong to the whole combination, not to the fiber, so every fiber of one
            // combination would show the same N, My and Mz.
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
            get { return resSLSStressLimitationOneCombiEC2.DecisiveConcreteFiber.Stress; }
        }

        public double LimStress
        {
            get { return resSLSStressLimitationOneCombiEC2.DecisiveConcreteFiber.LimStress; }
        }

        public double CheckValue
        {
            get { return resSLSStressLimitationOneCombiEC2.DecisiveConcreteFiber.CheckValue; }
        }

        public Boolean CrackedCrossSection
        {
            get { return resSLSStressLimitationOneCombiEC2.CrackedCrossSection; }
        }
    }
}

/*
 * Holds two row models for result tables. ConcreteResultCheckPointVM exposes the values of one
 * result check point by reading them through at each access. It also carries a background colour
 * string that stays null until it is set. RecalculatedForcesVM shows one bending direction of a
 * biaxial bending result. Its direction index picks the Y or Z member of each moment pair, while
 * the axial force is the same for both directions.
 */
using System;
using GALVENO.Concrete.Results;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Results.Checks;
using GALVENO.Concrete.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;


namespace GALVENO.ConcServicePresentation.Presenters
{
    public class ConcreteResultCheckPointVM 
    {
        private IResultCheckPoint resultCheckPoint;
        /// <summary>
        /// Stays null until SetBackGround or the setter assigns it. SetBackGround always writes
        /// "LightGray".
        /// </summary>
        private String extremeBackgroud;

        public ConcreteResultCheckPointVM(IResultCheckPoint resultCheckPoint)
        {
            this.resultCheckPoint = resultCheckPoint;
        }

        public String ExtremeBackgroud
        {
            get { return extremeBackgroud; }
            set { extremeBackgroud = value; }
        }

        /// <summary>
        /// Marks this row with the fixed colour "LightGray". Nothing in this class clears the
        /// colour again except the ExtremeBackgroud setter.
        /// </summary>
        public void SetBackGround()
        {
            ExtremeBackgroud = "LightGray";
        }


        public IResultCheckPoint ResultCheckPoint
        {
            get
            {
                return resultCheckPoint;
            }
        }

        /// <summary>
        /// Exposed as Double, unlike the Int32 Index of the reinforcement row model.
        /// </summary>
        public Double Index
        {
            get
            {
                return this.resultCheckPoint.PointIndex;
            }
        }

        public Double Yi
        {
            get
            {
                // The section's y coordinate is taken from the 2D point's X, and z from its Y.
                return this.resultCheckPoint.Point2D.X;
            }
        }
        public Double Zi
        {
            get
            {
                return this.resultCheckPoint.Point2D.Y;
            }
        }

        public Double Strain
        {
            get
            {
                return this.resultCheckPoint.Strain;
            }
        }

        public Double LimStrain
        {
            get
            {
                return this.resultCheckPoint.LimStrain;
            }
        }

        public Double Stress
        {
            get
            {
                return this.resultCheckPoint.Stress;
            }
        }

        public Double LimStress
        {
            get
            {
                return this.resultCheckPoint.LimStress;
            }
        }

        public Double CheckValue
        {
            get
            {
                return this.resultCheckPoint.CheckValue;
            }
        }

        public CheckResult Result
        {
            get
            {
                return this.resultCheckPoint.Result;
            }
        }


        public Double IniStrain
        {
            get
            {
                return this.resultCheckPoint.IniStrain;
            }
        }

        public Double IncrementStrain
        {
            get
            {
                return this.resultCheckPoint.IncrementStrain;
            }
        }

        public Double IniStress
        {
            get
            {
                return this.resultCheckPoint.IniStress;
            }
        }

        public Double IncrementStress
        {
            get
            {
                return this.resultCheckPoint.IncrementStress;
            }
        }

    }

    /// <summary>
    /// Row model for one bending direction of a biaxial bending result. A caller that wants both
    /// directions creates two instances with direction 0 and 1.
    /// </summary>
    public class RecalculatedForcesVM
    {
        private IResBiaxialBendingEc2 resBiaxialBendingEc2;
        /// <summary>
        /// 0 selects the Y members and 1 the Z members. Any other value gives an empty Direction
        /// label and zero for every moment.
        /// </summary>
        private int direction;

        public RecalculatedForcesVM(IResBiaxialBendingEc2 resBiaxialBendingEc2, int direction)
        {
            this.resBiaxialBendingEc2 = resBiaxialBendingEc2;
            this.direction = direction;
        }

        public string Direction
        {
            get
            {
                // Maps the index to a label. For example, 1 gives "Z", and 2 or -1 gives an empty
                // string.
                switch (direction)
                {
                    case 0:
                        return "Y";
                    case 1:
                        return "Z";
                    default:
                        return "";
                }
            }
        }

        public double Ned
        {
            get
            {
                // Does not depend on direction, so the Y and Z rows for the same result show the
                // same axial force.
                var ned = resBiaxialBendingEc2.Ned;
                return ned;
            }

        }
        public double Med
        {
            get
            {
                // For example, direction 1 returns Medz, and direction 5 returns 0.
                switch (direction)
                {
                    case 0:
                        return resBiaxialBendingEc2.Medy;
                    case 1:
                        return resBiaxialBendingEc2.Medz;
                    default:
                        return 0;
                }
            }

        }
        public double Med1
        {
            get
            {
                // Uses the same index-to-axis rule as Med, choosing between Med1y and Med1z.
                switch (direction)
                {
                    case 0:
                        return resBiaxialBendingEc2.Med1y;
                    case 1:
                        return resBiaxialBendingEc2.Med1z;
                    default:
                        return 0;
                }
            }
        }
        public double M0ed
        {
            get
            {
                // Uses the same index-to-axis rule as Med, choosing between M0edy and M0edz.
                switch (direction)
                {
                    case 0:
                        return resBiaxialBendingEc2.M0edy;
                    case 1:
                        return resBiaxialBendingEc2.M0edz;
                    default:
                        return 0;
                }
            }
        }
        public double M2
        {
            get
            {
                // Uses the same index-to-axis rule as Med, choosing between M2y and M2z; any other
                // index gives 0.
                switch (direction)
                {
                    case 0:
                        return resBiaxialBendingEc2.M2y;
                    case 1:
                        return resBiaxialBendingEc2.M2z;
                    default:
                        return 0;
                }
            }
        }
    }
}

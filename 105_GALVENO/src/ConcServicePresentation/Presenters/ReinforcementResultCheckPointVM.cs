/*
 * Read-only row model that exposes one reinforcement result component as properties for table
 * columns. Nearly every property reads through the component's Bar at each access, so nothing is
 * cached. Three getters adjust the raw values. AddStrain and AddStress prefer an entry in the
 * bar's AdditionalValues dictionary. LimStrain reports positive infinity instead of a stored 0.5.
 */
using System;

using GALVENO.Concrete.Results;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class ReinforcementResultCheckPointVM
    {
        /// <summary>
        /// The constructor does not check for null. A null component makes every getter throw
        /// NullReferenceException when it is read.
        /// </summary>
        private readonly IResultReinforcementComponent resultReinforcementComponent;

        public ReinforcementResultCheckPointVM(IResultReinforcementComponent resultReinforcementComponent)
        {
            this.resultReinforcementComponent = resultReinforcementComponent;
        }

        public Int32 Index
        {
            get
            {
                return resultReinforcementComponent.Bar.PointIndex;
            }
        }

        public Double Yi
        {
            get
            {
                // The section's y coordinate comes from the 2D point's X, and z comes from its Y
                // (see Zi).
                return resultReinforcementComponent.Bar.Point2D.X;
            }
        }
        public Double Zi
        {
            get
            {
                return resultReinforcementComponent.Bar.Point2D.Y;
            }
        }

        public Double IniStrain
        {
            get
            {
                return resultReinforcementComponent.Bar.IniStrain;
            }
        }

        public Double IncrementStrain
        {
            get
            {
                return resultReinforcementComponent.Bar.IncrementStrain;
            }
        }

        public Double Strain
        {
            get
            {
                return resultReinforcementComponent.Bar.Strain;
            }
        }

        public Double AddStrain
        {
            get
            {
                double valueAsDouble;
                // An "AddStrain" entry in AdditionalValues takes precedence over Bar.AddStrain.
                // For example, an entry of 0.002 is returned even if Bar.AddStrain holds another
                // value. When the dictionary is null or lacks the key, the getter falls back to
                // Bar.AddStrain.
                if (resultReinforcementComponent.Bar.AdditionalValues != null && resultReinforcementComponent.Bar.AdditionalValues.TryGetValue("AddStrain", out valueAsDouble))
                {
                    return valueAsDouble;
                }

                return resultReinforcementComponent.Bar.AddStrain;
            }
        }

        public Double IniStressConcrete
        {
            get
            {
                return resultReinforcementComponent.Bar.IniStressConcrete;
            }
        }

        public Double IniStress
        {
            get
            {
                return resultReinforcementComponent.Bar.IniStress;
            }
        }

        public Double DeltaSigma
        {
            get
            {
                return resultReinforcementComponent.Bar.DeltaSigma;
            }
        }

        public Double Stress
        {
            get
            {
                return resultReinforcementComponent.Bar.Stress;
            }
        }

        public Double AddStress
        {
            get
            {
                double valueAsDouble;
                // Same precedence as AddStrain, using the "AddStress" key; it falls back to
                // Bar.AddStress when the entry is absent.
                if (resultReinforcementComponent.Bar.AdditionalValues != null && resultReinforcementComponent.Bar.AdditionalValues.TryGetValue("AddStress", out valueAsDouble))
                {
                    return valueAsDouble;
                }

                return resultReinforcementComponent.Bar.AddStress;
            }
        }

        public Double LimStrain
        {
            get
            {
                // A stored limit that IsEqual matches to 0.5 within 1e-10 is shown as positive
                // infinity; any other limit passes through. For example, 0.5 gives +∞, while
                // 0.0035 stays 0.0035.
                if(resultReinforcementComponent.Bar.LimStrain.IsEqual(0.5, 1e-10))
                {
                    return Double.PositiveInfinity;
                }
                return resultReinforcementComponent.Bar.LimStrain;
            }
        }

        public Double LimStress
        {
            get
            {
                return resultReinforcementComponent.Bar.LimStress;
            }
        }

        public Double CheckValue
        {
            get
            {
                return resultReinforcementComponent.Bar.CheckValue;
            }
        }

        public Results.Checks.CheckResult Result
        {
            get
            {
                return resultReinforcementComponent.Bar.Result;
            }
        }

        public Double Cover
        {
            get
            {
                // Cover and Mark are read from the component itself, not from its Bar.
                return resultReinforcementComponent.Cover;
            }
        }

        public MarkBarComponent Mark
        {
            get
            {
                return resultReinforcementComponent.SpecialMark;
            }
        }
    }
}

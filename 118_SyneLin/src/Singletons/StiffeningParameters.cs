/*
 * Bundles the inputs of a stiffening calculation into an immutable object and supplies an equality
 * comparer, so parameter sets can be grouped or looked up by value. The constructor copies each
 * argument into a readonly field exposed through a getter. The nested comparer decides equality
 * field by field and hashes on the reinforcement alone.
 */
namespace Singletons
{
    using SyneLin.DRDesign;
    using System.Collections.Generic;
    internal class StiffeningParameters
    {
        private readonly IMaterialDiagramReinfSteel reinforcement;
        private readonly double ratio;
        private readonly double ratioGeom;
        private readonly double diameter;
        private readonly double fctm;
        private readonly double ec;
        private readonly StiffeningModel model;
        public StiffeningParameters(IMaterialDiagramReinfSteel reinforcement, double ratio, double ratioGeom, double diameter, double fctm, double ec, StiffeningModel model)
        {
            this.reinforcement = reinforcement;
            this.ratio = ratio;
            this.ratioGeom = ratioGeom;
            this.diameter = diameter;
            this.fctm = fctm;
            this.ec = ec;
            this.model = model;
        }
        internal IMaterialDiagramReinfSteel Reinforcement
        {
            get
            {
                return reinforcement;
            }
        }
        internal double Ratio
        {
            get
            {
                return ratio;
            }
        }
        internal double RatioGeom
        {
            get
            {
                return ratioGeom;
            }
        }
        internal double Diameter
        {
            get
            {
                return diameter;
            }
        }
        internal double Fctm
        {
            get
            {
                return fctm;
            }
        }
        internal double Ec
        {
            get
            {
                return ec;
            }
        }
        internal StiffeningModel Model
        {
            get
            {
                return model;
            }
        }
        /// <summary>
        /// Comparer for value-based matching in dictionaries or grouping; relaxRatioCheck lets
        /// unstiffened parameter sets match whatever their Ratio.
        /// </summary>
        internal class StiffeningParametersComparer : IEqualityComparer<StiffeningParameters>
        {
            private readonly bool relaxRatioCheck;
            public StiffeningParametersComparer(bool relaxRatioCheck)
            {
                this.relaxRatioCheck = relaxRatioCheck;
            }
            /// <summary>
            /// Two nulls are equal and a single null is unequal; otherwise each field must match,
            /// Reinforcement and Model exactly and the doubles through ApproximatelyZero.IsEqual
            /// with a per-field third argument.
            /// </summary>
            public bool Equals(StiffeningParameters x, StiffeningParameters y)
            {
                if (y == null)
                {
                    if (x == null)
                    {
                        return true;
                    }
                }
                if (x == null || y == null)
                {
                    return false;
                }
                if (relaxRatioCheck)
                {
                    // Only x.Model is tested here, but Model equality is required below, so the
                    // ratio check is skipped only when both use NoStiffening; with relaxation, two
                    // NoStiffening sets with Ratio 0.01 and 0.02 can still be equal.
                    if (x.Model != StiffeningModel.NoStiffening)
                    {
                        if (!ApproximatelyZero.IsEqual(x.Ratio, y.Ratio, 0.000001))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (!ApproximatelyZero.IsEqual(x.Ratio, y.Ratio, 0.000001))
                    {
                        return false;
                    }
                }
                // Reinforcement is compared by reference, since == on an interface type is
                // reference equality.
                if (x.Reinforcement == y.Reinforcement)
                {
                    if (x.Model == y.Model)
                    {
                        if (ApproximatelyZero.IsEqual(x.Diameter, y.Diameter, 0.000001))
                        {
                            if (ApproximatelyZero.IsEqual(x.Fctm, y.Fctm, 0.00001))
                            {
                                if (ApproximatelyZero.IsEqual(x.Ec, y.Ec, 0.001))
                                {
                                    // RatioGeom is passed 1 as the third argument, far larger than
                                    // the 0.000001 to 0.001 used for the other fields.
                                    return ApproximatelyZero.IsEqual(x.RatioGeom, y.RatioGeom, 1);
                                }
                            }
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Hashes only Reinforcement, which Equals requires to be the same object, so sets
            /// differing in other fields share a hash here and are told apart by Equals.
            /// </summary>
            public int GetHashCode(StiffeningParameters obj)
            {
                return InstanceHolder0063.GetItemHashCode(obj.Reinforcement as CI.DataModel.IModelItem);
            }
        }
    }
}

/*
 * Holds a range X1 to X2 together with a list of (bound, bound) parts, and finds which part
 * contains a given value; X1 and X2 are stored but FindSegment reads only Parts.
 */
namespace Singletons
{
    using System;
    using System.Collections.Generic;
    internal class SegmentedRange
    {
        private double x1;
        private double x2;
        private IList<Tuple<double, double>> parts;
        public SegmentedRange(double x1, double x2)
        {
            X1 = x1;
            X2 = x2;
            Parts = new List<Tuple<double, double>>();
        }
        public double X1
        {
            get
            {
                return x1;
            }
            internal set
            {
                x1 = value;
            }
        }
        public double X2
        {
            get
            {
                return x2;
            }
            internal set
            {
                x2 = value;
            }
        }
        public IList<Tuple<double, double>> Parts
        {
            get
            {
                return parts;
            }
            internal set
            {
                parts = value;
            }
        }
        /// <summary>
        /// Scans Parts in list order and returns the first tuple whose bounds enclose value,
        /// inclusive at both ends, or null when none does or the list is empty; the tuple is
        /// returned as stored, not reordered.
        /// </summary>
        public Tuple<double, double> FindSegment(double value)
        {
            foreach (Tuple<double, double> part in Parts)
            {
                double lower = part.Item1;
                double upper = part.Item2;
                // Reversed bounds are swapped first, so part (5, 2) with value 3 is checked
                // against 2..5 and (5, 2) is returned.
                if (upper < lower)
                {
                    lower = part.Item2;
                    upper = part.Item1;
                }
                if (InstanceHolder0686.IsGreaterOrEqual(value, lower, 0.0001))
                {
                    if (DefaultHolder04.IsLessOrEqual(value, upper, 0.0001))
                    {
                        return part;
                    }
                }
            }
            return null;
        }
    }
}

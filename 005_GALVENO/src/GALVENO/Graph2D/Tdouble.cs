/*
 * Wraps a double with an optional tag object and orders instances by value, with a shared helper
 * deciding equality.
 */
using System;
using CI.BasicTypes;

namespace GALVENO.Graph2D
{
    public class Tdouble : IComparable<Tdouble>
    {
        #region Members

        double x;
        object tag;

        #endregion

        #region Constructors

        public Tdouble(double x)
        {
            this.x = x;
        }

        #endregion

        #region Access

        public double X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }

        #endregion

        #region IComparable implementation

        /// <summary>
        /// add must not be null. The result is 0 when CompareDoubles with 5e-06 reports a match;
        /// otherwise the sign follows a plain less-than on X.
        /// </summary>
        public int CompareTo(Tdouble add)
        {
            if (ApplicationConsts.CompareDoubles(this.X, add.X, 5e-06))
                return 0;
            else if (this.X < add.X)
                return -1;
            else return 1;
        }

        #endregion
    }
}

/*
 * Holds one x-y graph point with a scale coefficient, a label switch, an alignment and a model
 * item. GPoint and ScenePointToDraw return the point with Y multiplied by the coefficient, while
 * Sum and both Text methods use the unscaled value. Text returns null when labels are off;
 * Text_NoTestExLabel formats the value either way.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Diagnostics;
using CI.Geometry3D;
using static CI.SceneDrw2D.Scene2D;
using CI.DataModel;


namespace GALVENO.Graph2D
{
    /// <summary>
    /// data structure for x-y value
    /// </summary>
    [DebuggerDisplay("X = {point.X}, Y = {point.Y}, newDG = {newDesignGroup}")]
    public struct PointGraph2D : IPointGraph2D
    {
        #region Class members
        private Point point;
        private bool exLabels;
        private TextAlign align;
        private bool userAlign;
        private bool newDesignGroup;
        private IModelItem member;
        /// <summary>
        /// Defaults to 0 in a new struct, so GPoint gives Y = 0 until Set is called.
        /// </summary>
        private double coeff;
        #endregion

        #region Class overridable methods

        /// <summary>
        ///  It returns pure Point
        /// </summary>
        public Point GPoint()
        {
            // Example: after Set(2, 5, 1000) this returns (2, 5000), while Text still reports 5.
            return new Point(point.X, point.Y * coeff);
        }

        public Point ScenePointToDraw()
        {
            return GPoint();
        }

        /// <summary>
        /// Leaves alignment, userAlign and NewDesignGroup as they were; because this is a struct,
        /// calling Set on a copy does not change the original.
        /// </summary>
        public void Set(double poz, double val, double coeff, bool exLabels = true, IModelItem member = null)
        {
            // Both values are rounded to single precision before they are stored.
            this.point.X = (float)poz;
            this.point.Y = (float)val;
            this.coeff = coeff;
            this.exLabels = exLabels;
            this.member = member;
        }
        #endregion

        #region Class properties

        public double Coeff
        {
            get { return coeff; }
        }

        public TextAlign Align
        {
            get { return align; }
            // Any assignment, even of the current value, marks the alignment as chosen by the
            // user; nothing here clears that mark.
            set { align = value; userAlign = true; }
        }

        public bool NewDesignGroup
        {
            get { return newDesignGroup; }
            set { newDesignGroup = value; }
        }

        public IModelItem Member
        {
            get { return member; }
        }

        public bool ExLabels //turn off/on labels for this point
        {
            get { return exLabels; }
            set { exLabels = value; }
        }

        public bool UserAlign
        {
            get { return userAlign; }
        }

        #endregion
        #region Class methods
        
        #region Public methods

        public Point Sum(Point move)
        {
            return new Point(point.X + move.X, point.Y + move.Y);
        }

        public String Text(IValueConverter unit, String parConverter)
        {
            if (exLabels == false) return null;

            if (unit == null)
            {
                return point.Y.ToString();
            }

            // The converter's result is cast to string, so the converter must return a string or
            // null.
            return (string)unit.Convert(point.Y, typeof(double), parConverter, null);
        }

        public String Text_NoTestExLabel(IValueConverter unit, String parConverter)
        {
            if (unit == null)
            {
                return point.Y.ToString();
            }

            return (string)unit.Convert(point.Y, typeof(double), parConverter, null);
        }
        #endregion
        #endregion
    }
}

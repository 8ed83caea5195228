/*
 * Stores one surface point: three coordinates set by the constructor, plus nineteen nullable
 * result values that start as null and are filled in later. Each property reads or writes its own
 * private field directly, with no validation or cross-field checks. A null result therefore means
 * the value was never assigned or was reset to null. Instances stay mutable, coordinates included.
 */
using System.Windows;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    public class SurfacePointResults
    {
        /// <summary>
        /// These nullable fields default to null, so a new point reports no results until each one
        /// is set.
        /// </summary>
        private double? mxx;
        private double? myy;
        private double? mxy;
        private double? fxx;
        private double? fyy;
        private double? fxy;
        private double? ux;
        private double? uy;
        private double? uz;
        private double? rx;
        private double? ry;
        private double? rz;
        /// <summary>
        /// Unlike the results, the coordinates are non-nullable doubles and so always hold a
        /// number.
        /// </summary>
        private double x;
        private double y;
        private double z;
        private double? qxx;
        private double? qyy;
        private double? sxx;
        private double? syy;
        private double? sxy;
        private double? txx;
        private double? tyy;

        /// <summary>
        /// Only the coordinates are assigned here, and values such as NaN or infinity pass through
        /// unchecked.
        /// </summary>
        public SurfacePointResults(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double? Mxx
        {
            get { return mxx; }
            set { mxx = value; }
        }

        public double? Myy
        {
            get { return myy; }
            set { myy = value; }
        }

        public double? Mxy
        {
            get { return mxy; }
            set { mxy = value; }
        }

        public double? Fxx
        {
            get { return fxx; }
            set { fxx = value; }
        }

        public double? Fyy
        {
            get { return fyy; }
            set { fyy = value; }
        }

        public double? Fxy
        {
            get { return fxy; }
            set { fxy = value; }
        }

        /// <summary>
        /// This setter lets a point move after creation, and no other member reacts to the change.
        /// </summary>
        public double X
        {
            get { return x; }
            set { x = value; }
        }

        public double Y
        {
            get { return y; }
            set { y = value; }
        }

        public double Z
        {
            get { return z; }
            set { z = value; }
        }

        public double? Qxx { get => qxx; set => qxx = value; }
        public double? Qyy { get => qyy; set => qyy = value; }
        public double? Sxx { get => sxx; set => sxx = value; }
        public double? Syy { get => syy; set => syy = value; }
        public double? Sxy { get => sxy; set => sxy = value; }
        public double? Txx { get => txx; set => txx = value; }
        public double? Tyy { get => tyy; set => tyy = value; }
        /// <summary>
        /// Assigning null here erases a stored value, and nothing records that it was ever set.
        /// </summary>
        public double? UX { get => ux; set => ux = value; }
        public double? UY { get => uy; set => uy = value; }
        public double? UZ { get => uz; set => uz = value; }
        public double? RX { get => rx; set => rx = value; }
        public double? RY { get => ry; set => ry = value; }
        public double? RZ { get => rz; set => rz = value; }
    }
}

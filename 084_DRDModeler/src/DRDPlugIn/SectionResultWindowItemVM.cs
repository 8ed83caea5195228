/*
 * Holds one section: an id, a point (PointX, PointY) and a direction vector (VectorX, VectorY).
 * Each coordinate setter stores a new value and raises EditEnded only when
 * PlugInUtils.ApproxEqual, with a tolerance of 1e-10, judges it different from the stored one. The
 * constructor fills the backing fields directly, so building an item raises no event.
 */
using System;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Defines item of SectionResultWindowVM
    /// </summary>
    public class SectionResultWindowItemVM
    {
        /// <summary>
        /// Id has no change check and raises no event, unlike the four coordinates.
        /// </summary>
        public int Id { get; set; }

        private double pointX;
        public double PointX
        {
            get { return pointX; }
            set
            {
                // A value judged equal within 1e-10 is dropped, so re-entering the current number
                // neither stores it nor raises EditEnded.
                if (!PlugInUtils.ApproxEqual(pointX, value, 1e-10))
                {
                    pointX = value;
                    NotifyEditEnded();
                }
            }
        }

        private double pointY;
        public double PointY
        {
            get { return pointY; }
            set
            {
                if (!PlugInUtils.ApproxEqual(pointY, value, 1e-10))
                {
                    pointY = value;
                    NotifyEditEnded();
                }
            }
        }

        private double vectorX;
        public double VectorX
        {
            get { return vectorX; }
            set
            {
                if (!PlugInUtils.ApproxEqual(vectorX, value, 1e-10))
                {
                    vectorX = value;
                    NotifyEditEnded();
                }
            }
        }

        private double vectorY;
        public double VectorY
        {
            get { return vectorY; }
            set
            {
                if (!PlugInUtils.ApproxEqual(vectorY, value, 1e-10))
                {
                    vectorY = value;
                    NotifyEditEnded();
                }
            }
        }

        public SectionResultWindowItemVM(int id, double pointX, double pointY, double vectorX, double vectorY)
        {
            Id = id;
            // Backing fields are written directly, bypassing the setters, so construction never
            // raises EditEnded.
            this.pointX = pointX;
            this.pointY = pointY;
            this.vectorX = vectorX;
            this.vectorY = vectorY;
        }

        public event EventHandler EditEnded;

        private void NotifyEditEnded()
        {
            // The delegate is read once into a local, so the null check and the call use the same
            // value.
            EventHandler handler = EditEnded;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

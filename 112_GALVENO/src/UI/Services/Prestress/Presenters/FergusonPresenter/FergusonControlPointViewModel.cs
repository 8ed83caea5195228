/*
 * Wraps a FergusonControlPoint so that each component of its P and V, and its NextDirection, can
 * be bound and edited as a separate double. Each coordinate setter replaces the whole Point or
 * Vector with a new one that keeps the other component, and every read and write goes straight to
 * the wrapped object.
 */
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.UI.Services.Prestress.Presenters.FergusonPresenter {
    class FergusonControlPointViewModel {
        FergusonControlPoint data;
        public FergusonControlPointViewModel(FergusonControlPoint data) {
            this.data = data;
        }
        public double PointX {
            get { return data.P.X; }
            set { data.P = new Point(value, data.P.Y); }
        }
        public double PointY {
            get { return data.P.Y; }
            set { data.P = new Point(data.P.X, value); }
        }
        public double VectorX {
            get { return data.V.X; }
            set { data.V = new Vector(value, data.V.Y); }
        }
        public double VectorY {
            get { return data.V.Y; }
            set { data.V = new Vector(data.V.X, value); }
        }
        /// <summary>
        /// The value is shown with the opposite sign of the stored one, and the setter negates it
        /// again. Entering 2 stores -2, and reading it back gives 2.
        /// </summary>
        public double NextDirection {
            get { return -data.NextDirection; }
            set { data.NextDirection = -value; }
        }
    }
}

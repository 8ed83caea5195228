using CI.Common;

namespace GALVENO.JanetViewModel
{
    /// <summary>
    /// Point janet view Model.
    /// </summary>
    public class PointJanetViewModel : NotifyPropertyChangedImpl, IPointJanetViewModel
    {
        /// <summary>
        /// The X coordinate.
        /// </summary>
        private double coordinateX;

        /// <summary>
        /// The Y coordinate.
        /// </summary>
        private double coordinateY;

        /// <summary>
        /// The Z coordinate.
        /// </summary>
        private double coordinateZ;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PointJanetViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the X coordinate.
        /// </summary>
        public double CoordinateX
        {
            get
            {
                return this.coordinateX;
            }
            set
            {
                // An exact double comparison: any different value, however small the change,
                // raises the event.
                if (this.coordinateX != value)
                {
                    this.coordinateX = value;
                    this.RaisePropertyChanged("CoordinateX");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Y coordinate.
        /// </summary>
        public double CoordinateY
        {
            get
            {
                return this.coordinateY;
            }
            set
            {
                // The same exact-change rule applies to Y, so tiny changes still notify.
                if (this.coordinateY != value)
                {
                    this.coordinateY = value;
                    this.RaisePropertyChanged("CoordinateY");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Z coordinate.
        /// </summary>
        public double CoordinateZ
        {
            get
            {
                return this.coordinateZ;
            }
            set
            {
                // The same exact-change rule applies to Z.
                if (this.coordinateZ != value)
                {
                    this.coordinateZ = value;
                    this.RaisePropertyChanged("CoordinateZ");
                }
            }
        }
    }
}

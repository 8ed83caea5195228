/*
 * Wraps a WPF Point in a Prism bindable object whose X and Y setters raise property-change
 * notifications. Implicit conversions go both ways with System.Windows.Point and Point2D. Each
 * conversion builds a new object or struct, so later edits to one side never show up on the other.
 */
using System.ComponentModel;
using System.Windows;
using CI.Common.UnitConverters;
using CI.GiCL2D;
using Prism.Mvvm;

namespace GALVENO.UI.Presentation2D
{
    public class ObservablePointClass : BindableBase
    {
        #region Fields

        /// <summary>
        /// These args are created once and reused for every notification, so a set allocates no new
        /// event args.
        /// </summary>
        private static readonly PropertyChangedEventArgs XEventArgs = new PropertyChangedEventArgs(nameof(X));
        private static readonly PropertyChangedEventArgs YEventArgs = new PropertyChangedEventArgs(nameof(Y));
        /// <summary>
        /// The only state; X and Y read and write its fields directly.
        /// </summary>
        private Point point;

        #endregion

        #region Constructors

        public ObservablePointClass()
        {
            this.point = default(Point);
        }

        public ObservablePointClass(double x, double y)
        {
            this.point = new Point(x, y);
        }

        /// <summary>
        /// The argument is converted through Point2D's explicit cast to Point. ref only passes it
        /// in and the caller's value is not changed.
        /// </summary>
        public ObservablePointClass(ref Point2D point)
        {
            this.point = (Point)point;
        }

        public ObservablePointClass(ref Point point)
        {
            this.point = point;
        }

        #endregion

        #region Casts

        #region Point casting operator

        public static implicit operator ObservablePointClass(System.Windows.Point point)
        {
            return new ObservablePointClass(ref point);
        }

        public static implicit operator System.Windows.Point(ObservablePointClass point)
        {
            return new System.Windows.Point(point.X, point.Y);
        }

        #endregion

        #region Point2D casting operator

        public static implicit operator ObservablePointClass(Point2D point)
        {
            return new ObservablePointClass(ref point);
        }

        public static implicit operator Point2D(ObservablePointClass point)
        {
            return new Point2D(point.X, point.Y);
        }

        #endregion

        #endregion

        #region Properties

        [Unit(UnitConverterType.Length)]
        public double X
        {
            get { return this.point.X; }
            set
            {
                // A notification goes out only when the value actually differs, so setting X from
                // 2 to 2 raises nothing. Because the check uses !=, assigning NaN over NaN still
                // raises a notification.
                if (this.point.X != value)
                {
                    this.point.X = value;
                    this.OnPropertyChanged(XEventArgs);
                }
            }
        }

        [Unit(UnitConverterType.Length)]
        public double Y
        {
            get { return this.point.Y; }
            set
            {
                if (this.point.Y != value)
                {
                    this.point.Y = value;
                    this.OnPropertyChanged(YEventArgs);
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Uses the current culture, so X 1.5 and Y 2 may print as "1.5; 2" or "1,5; 2".
        /// </summary>
        public override string ToString() =>  $"{X}; {Y}";

        #endregion

        #region Private methods

        /// <summary>
        /// Passes the cached args to OnPropertyChangedWithCustomArgs so the shared instances above
        /// are what listeners receive.
        /// </summary>
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            this.OnPropertyChangedWithCustomArgs(e);
        }

        #endregion
    }
}

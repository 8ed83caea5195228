using System.Windows.Input;
using CI.Common;
using CI.Geometry3D;

namespace GALVENO.JanetViewModel
{
    /// <summary>
    /// Geometry Janet View Model.
    /// </summary>
    public class GeometryJanetViewModel : NotifyPropertyChangedImpl, IGeometryJanetViewModel
    {
        /// <summary>
        /// The Segment Type.
        /// </summary>
        private SegmentType segmentType;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GeometryJanetViewModel()
        {
            // The geometry dialog starts in Line mode.
            this.segmentType = SegmentType.Line;
        }

        /// <summary>
        /// Gets or sets the Execute Line Command.
        /// </summary>
        public ICommand ExecuteLineCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Execute Arc Command.
        /// </summary>
        public ICommand ExecuteArcCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Execute Parabola Command.
        /// </summary>
        public ICommand ExecuteParabolaCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Geometry Segment Type.
        /// </summary>
        public SegmentType GeometrySegmentType
        {
            get
            {
                return this.segmentType;
            }
            set
            {
                // An event is raised only on an actual change, so setting the same type again does
                // not notify bindings.
                if (this.segmentType != value)
                {
                    this.segmentType = value;
                    this.RaisePropertyChanged("GeometrySegmentType");
                }
            }
        }
    }
}

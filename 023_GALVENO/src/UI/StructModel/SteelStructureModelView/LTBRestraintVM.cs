/*
 * Wraps an ILTBRestraint for binding and serves both point and line restraints through one set of
 * properties. Type tests on the wrapped restraint decide which model member each property reaches.
 * Point restraints use their Point, and line restraints use BeginPoint, EndPoint and Spacing.
 * Line-only values read as 0 for other kinds. Setters write through and then raise a change
 * notification, including when the write was skipped because the restraint is not a line.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using Prism.Mvvm;

namespace GALVENO.UI.StructModel.SteelStructureModelView
{
    public class LTBRestraintVM : BindableBase
    {
        /// <summary>
        /// Assigned only in the constructor, so the restraint kind, and with it EnableSpaceing,
        /// stays fixed for the life of the view model.
        /// </summary>
        private ILTBRestraint restraint;

        public LTBRestraintVM(ILTBRestraint restraint)
        {
            this.restraint = restraint;
        }

        public int Id => restraint.Id;

        public LTBRestraintType RestraintType => restraint.RestraintType;

        // Orientation
        public IList<KeyValuePair<LTBRestraintOrientation, string>> RestraintOrientationItems
        {
            get
            {
                return new List<KeyValuePair<LTBRestraintOrientation, string>>
                       {
                           new KeyValuePair<LTBRestraintOrientation, string>(LTBRestraintOrientation.Top, "Top"),
                           new KeyValuePair<LTBRestraintOrientation, string>(LTBRestraintOrientation.Bottom, "Bottom"),
                           new KeyValuePair<LTBRestraintOrientation, string>(LTBRestraintOrientation.Centre, "Centre"),
                       };
            }
        }

        public LTBRestraintOrientation RestraintOrientation
        {
            get { return restraint.RestraintOrientation; }
            set
            {
                restraint.RestraintOrientation = value;
                RaisePropertyChanged("RestraintOrientation");
            }
        }

        // Offset
        public double Offset
        {
            get { return restraint.Offset; }
            set
            {
                restraint.Offset = value;
                RaisePropertyChanged("Offset");
            }
        }


        /// <summary>
        /// Reading goes through GetStartPosition and writing through SetStartPosition, and the two
        /// are not symmetric. The setter stores a raw Position, while the getter returns that
        /// point's GetAbsolutePosition.
        /// </summary>
        public double StartPosition
        {
            // Returns the absolute start position for both point and line restraints.
            get { return GetStartPosition(); }
            set
            {
                SetStartPosition(value);
                RaisePropertyChanged("StartPosition");
            }
        }

        // End Position (Line Only)
        public double EndPosition
        {
            get
            {
                // Yields 0 when the restraint is not a line or has no EndPoint. The setter applies
                // the same test, so writes in those cases are dropped but still notified.
                if (restraint is ILTBRestraintLine line && line.EndPoint != null)
                    return line.EndPoint.GetAbsolutePosition();
                return 0;
            }
            set
            {
                if (restraint is ILTBRestraintLine line && line.EndPoint != null)
                {
                    line.EndPoint.Position = value;
                }
                RaisePropertyChanged("EndPosition");
            }
        }

        // Spacing (Line Only)
        public double Spacing
        {
            get
            {
                // Non-line restraints report a Spacing of 0 and ignore writes to it.
                if (restraint is ILTBRestraintLine line)
                {
                    return line.Spacing;
                }
                return 0;
            }
            set
            {
                if (restraint is ILTBRestraintLine line)
                {
                    line.Spacing = value;
                }
                RaisePropertyChanged("Spacing");
            }
        }

        private double GetStartPosition()
        {
            // The point test comes first, so a restraint matching both interfaces reports its
            // Point. A line without a BeginPoint, or any other kind of restraint, yields 0.
            if (restraint is ILTBRestraintPoint pointRestraint)
                return pointRestraint.Point.GetAbsolutePosition();
            if (restraint is ILTBRestraintLine line && line.BeginPoint != null)
                return line.BeginPoint.GetAbsolutePosition();
            return 0;
        }

        private void SetStartPosition(double value)
        {
            // Unlike the getter, the two tests here run independently, so a restraint matching
            // both interfaces has both its Point and its BeginPoint written.
            if (restraint is ILTBRestraintPoint pointRestraint)
                pointRestraint.Point.Position = value;
            if (restraint is ILTBRestraintLine line)
                line.BeginPoint.Position = value;
        }

        /// <summary>
        /// True only for line restraints. It raises no notification, and the wrapped restraint is
        /// only set in the constructor.
        /// </summary>
        public bool EnableSpaceing => restraint is ILTBRestraintLine;
    }
}

/*
 * Wraps an ILTBRestraintPoint model for binding. Each editable property reads from and writes
 * straight through to the wrapped model or its Point, and raises a change notification after
 * writing. The option lists pair enum or bool values with the text shown for them. Nothing is
 * cached, so the model given to the constructor holds all the state, and it must be non-null
 * before any property is read.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using Prism.Mvvm;

namespace GALVENO.UI.StructModel.SteelStructureModelView
{
    public class LTBRestraintPointMV : BindableBase
    {
        /// <summary>
        /// Set only by the constructor. Every property dereferences it, and Position, IsRelative
        /// and IsFromStart also dereference its Point.
        /// </summary>
        private ILTBRestraintPoint model;

        public IList<KeyValuePair<LTBRestraintOrientation, string>> RestraintOrientationItems
        {
            get
            {
                // A new list is built on every read, so each reader gets its own instance. The
                // keys are the LTBRestraintOrientation values that RestraintOrientation takes.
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
            get { return model.RestraintOrientation; }
            set
            {
                model.RestraintOrientation = value;
                RaisePropertyChanged("RestraintOrientation");
            }
        }

        public double Position
        {
            // Returns the stored Position as it is, not GetAbsolutePosition, so the number shown
            // keeps whatever meaning IsRelative and IsFromStart give it.
            get { return model.Point.Position; }
            set
            {
                // The notification is raised on every set, even when the value is unchanged.
                model.Point.Position = value;
                RaisePropertyChanged("Position");
            }
        }

        /// <summary>
        /// The true key stands for a relative position and false for an absolute one, matching the
        /// values IsRelative takes.
        /// </summary>
        public IList<KeyValuePair<bool, string>> PositionKind => new List<KeyValuePair<bool, string>>
                                                               {
                                                                   new KeyValuePair<bool, string>(true, "Relative"),
                                                                   new KeyValuePair<bool, string>(false, "Absolute")
                                                               };

        public bool IsRelative
        {
            get { return model.Point.IsRelative; }
            set
            {
                model.Point.IsRelative = value;
                RaisePropertyChanged("IsRelative");
            }
        }

        /// <summary>
        /// True means measured from the beginning and false from the end, matching the values
        /// IsFromStart takes.
        /// </summary>
        public IList<KeyValuePair<bool, string>> IsFromStartOption => new List<KeyValuePair<bool, string>>
                                                                    {
                                                                        new KeyValuePair<bool, string>(true,
                                                                            "From begin"),
                                                                        new KeyValuePair<bool, string>(false,
                                                                            "From end")
                                                                    };

        public bool IsFromStart
        {
            get { return model.Point.IsFromStart; }
            set
            {
                model.Point.IsFromStart = value;
                RaisePropertyChanged("IsFromStart");
            }
        }

        public LTBRestraintPointMV(ILTBRestraintPoint ltbRestraint)
        {
            model = ltbRestraint;
        }
    }
}

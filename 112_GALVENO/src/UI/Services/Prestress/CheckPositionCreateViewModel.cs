/*
 * Lets a user place a check position on a design member either as a fraction of its length or as a
 * distance, and keeps both forms in step. Any change to the mode, the member or a position runs
 * Update. Update first picks the reference length: the chosen member when OnMember is set,
 * otherwise the summed length of all members. It then derives the absolute position from the
 * relative one, or the reverse, and clamps distances past the end. The position setters call
 * Update themselves, so a derived value re-enters Update once and stops when nothing is left to
 * change.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Tools;
using GALVENO.UI.Common;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Position create/edit wnd viewmodel
    /// </summary>
    internal class CheckPositionCreateViewModel : INotifyPropertyChanged
    {
        #region fields
        /// <summary>
        /// Reference length for both position forms; Update recomputes it on each change.
        /// </summary>
        private double actualLength;
        private double relPosition;
        private double absPosition;
        private bool isRelative;

        private bool onMember;

        private IMember1D member;

        #endregion

        #region literals

        #endregion

        #region constructors

        public CheckPositionCreateViewModel(IDesignMember actualDesignMember)
        {
            ActualDesignMember = actualDesignMember;
            // Starts from the whole design member, reading every member as IMember1D.
            actualLength = actualDesignMember.Members.Sum(c => (c as IMember1D).Geometry.GetLength());
            member = actualDesignMember.Members.FirstOrDefault() as IMember1D;
            onMember = false;
            isRelative = true;
            relPosition = 0.5;
            // Defaults to mid-span: with a total length of 12.0, relative 0.5 gives absolute 6.0.
            absPosition = actualLength * 0.5;
            Update();
        }

        #endregion

        #region properties
        public IDesignMember ActualDesignMember { get; set; }

        public bool IsRelative
        {
            get => isRelative; set
            {
                if (isRelative != value)
                {
                    isRelative = value;
                    NotifyPropertyChanged("IsRelative");
                    Update();
                }
            }
        }

        public bool OnMember
        {
            get => onMember; set
            {
                if (onMember != value)
                {
                    onMember = value;
                    NotifyPropertyChanged("OnMember");
                    Update();
                }
            }
        }

        public IMember1D Member
        {
            get => member; set
            {
                if (member != value)
                {
                    member = value;
                    // No PropertyChanged is raised for Member itself; only the recomputed
                    // positions may notify.
                    Update();
                }
            }
        }

        public IList<IMember1D> Members { get => ActualDesignMember.Members.OfType<IMember1D>().ToList(); }

        [LimitingValues(0.0, 1.0)]
        public double RelPosition
        {
            get => relPosition;
            set
            {
                // Neither position setter raises PropertyChanged for its own property; Update
                // notifies only the derived counterpart.
                relPosition = value;
                Update();
            }
        }

        [LimitingValues(ValueLimiting.Minimum, 0.0)]
        public double AbsPosition
        {
            get => absPosition;
            set
            {
                absPosition = value;
                Update();
            }
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region private methods
        private void Update()
        {
            if (OnMember)
            {
                if (Member != null)
                {
                    // With OnMember set but no Member chosen, the previous reference length is
                    // kept.
                    actualLength = Member.Geometry.GetLength();
                }
            }
            else
            {
                actualLength = ActualDesignMember.Members.Sum(c => (c as IMember1D).Geometry.GetLength());
            }

            if (IsRelative)
            {
                // A zero or near-zero reference length skips recomputation, so the absolute branch
                // never divides by it.
                if ((actualLength).IsGreater(0, 1e-10))
                {
                    double newAbsPos = actualLength * relPosition;
                    if (!absPosition.IsEqual(newAbsPos, 1e-10))
                    {
                        // Going through the setter re-enters Update, where newAbsPos now equals
                        // absPosition within 1e-10, so the recursion ends after one pass.
                        AbsPosition = newAbsPos;
                        NotifyPropertyChanged("AbsPosition");
                    }
                }
            }
            else
            {
                if ((actualLength).IsGreater(0, 1e-10))
                {
                    // Distances beyond the end are clamped: a length of 10 and an absolute
                    // position of 12 become absolute 10 and relative 1.0.
                    if (actualLength.IsLesser(absPosition, 1e-10))
                    {
                        absPosition = Math.Min(absPosition, actualLength);
                        NotifyPropertyChanged("AbsPosition");
                    }
                    double newRelPos = absPosition / actualLength;
                    if (!relPosition.IsEqual(newRelPos, 1e-10))
                    {
                        // Re-enters Update as in the relative case; the recomputed ratio then
                        // matches, so nothing more changes.
                        RelPosition = newRelPos;
                        NotifyPropertyChanged("RelPosition");
                    }
                }
            }
        }

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}

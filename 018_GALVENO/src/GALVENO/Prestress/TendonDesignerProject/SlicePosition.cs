/*
 * Locates one check slice either on a single member or along a whole design beam, reading the
 * stored number as an absolute distance or as a 0 to 1 fraction depending on Relative. Position
 * clamps each input to the current range, while the Relative and OnMember setters rescale the
 * stored number so the same physical point is kept when its interpretation changes.
 * AbsolutePositionOnMember, RelativePositionOnMember and TotalPosition derive the other
 * coordinates on demand from the member length, the design beam length and the member's begin
 * offset on the beam. Runtime links such as the design beam, check results and tendons are
 * excluded from serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using CI.Common;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
    [Obsolete]
    public class SlicePosition : PersistentBase, ISlicePosition
    {
        #region SlicePosition

        /// <summary>
        /// A new slice is checked and, through the field initializers, holds absolute position 0
        /// measured on its member.
        /// </summary>
        public SlicePosition()
        {
            this.check = true;
        }

        #endregion

        public string Description
        {
            get
            {
                // Shows beam name and position along the beam, then member name and position on
                // the member. Each number is followed by the converter's "signOnly" rendering of
                // TotalPosition, all in the UI culture.
                GLConverter converter = new GLConverter();
                // Without a design beam, the literal "x" is printed where the beam name would go;
                // the format is otherwise the same.
                if (this.DesignBeam == null)
                    return string.Format("{0} - {2}{4} ({1} - {3}{4})", "x", this.Member.Name,
                        converter.Convert(TotalPosition, typeof (double), null, Thread.CurrentThread.CurrentUICulture),
                        converter.Convert(AbsolutePositionOnMember, typeof (double), null,
                            Thread.CurrentThread.CurrentUICulture),
                        converter.Convert(TotalPosition, typeof (double), "signOnly",
                            Thread.CurrentThread.CurrentUICulture));
                return string.Format("{0} - {2}{4} ({1} - {3}{4})", this.DesignBeam.Name, this.Member.Name,
                    converter.Convert(TotalPosition, typeof (double), null,
                        Thread.CurrentThread.CurrentUICulture),
                    converter.Convert(AbsolutePositionOnMember, typeof (double), null,
                        Thread.CurrentThread.CurrentUICulture),
                    converter.Convert(TotalPosition, typeof (double), "signOnly",
                        Thread.CurrentThread.CurrentUICulture));
            }
        }

        public string ShortDescription
        {
            get
            {
                GLConverter converter = new GLConverter();
                // Only the member part: member name and distance from the member start, followed
                // by the same "signOnly" rendering of TotalPosition.
                return string.Format("{0} - {1}{2}", this.Member.Name,
                    converter.Convert(AbsolutePositionOnMember, typeof (double), null,
                        Thread.CurrentThread.CurrentUICulture),
                    converter.Convert(TotalPosition, typeof (double), "signOnly",
                        Thread.CurrentThread.CurrentUICulture));
            }
        }

        public IMember1D Member
        {
            get
            {
                return member;
            }
            set
            {
                if (!ReferenceEquals(member, value))
                {
                    member = value;
                    Modify();
                }
            }
        }
        
        /// <summary>
        /// Held through a WeakReference, so this slice does not keep the design beam alive. The
        /// getter returns null if none was set, if the target has been collected, or if it is not
        /// an IDesignBeam. The setter wraps every value anew and does not call Modify.
        /// </summary>
        public IDesignBeam DesignBeam
        {
            get { return designBeam == null ? null : designBeam.Target as IDesignBeam; }
            set { designBeam = new WeakReference(value); }
        }

        public double Position
        {
            get { return position; }
            set
            {
                if (position != value)
                {
                    position = value;
                    // Clamps to [0, 1] in relative mode, otherwise to [0, length] of the member or
                    // the design beam; for example, on a beam of length 20 in absolute mode, 25
                    // becomes 20 and -3 becomes 0.
                    position = Math.Max(position, 0);
                    if (Relative)
                    {
                        position = Math.Min(position, 1);
                    }
                    else
                    {
                        if (OnMember)
                        {
                            position = Math.Min(position, Member.Geometry.GetLength());
                        }
                        else
                        {
                            double length = DesignBeam.GetLength();
                            position = Math.Min(position, length);
                        }
                    }

                    // For a beam-based slice, the member is re-resolved from the new
                    // TotalPosition. The field is written directly so that Modify runs once at the
                    // end, and the member stays unchanged if GetMemberOnDesignBeam returns false.
                    if (!OnMember)
                    {
                        IMember1D memberOnDesignBeam;
                        double pos;
                        if (DesignBeam.GetMemberOnDesignBeam(TotalPosition, out memberOnDesignBeam, out pos))
                        {
                            member = memberOnDesignBeam;
                        }
                    }

                    Modify();
                }
            }
        }

        public bool Relative
        {
            get { return relative; }
            set
            {
                if (relative != value)
                {
                    relative = value;
                    // Rescales the stored number so the point stays put: on a member of length 8,
                    // absolute 2 becomes relative 0.25, and 0.25 times 8 gives 2 back. A
                    // zero-length design beam yields 0 instead of a division by zero.
                    if (relative)
                    {
                        if (OnMember)
                        {
                            position /= Member.Geometry.GetLength();
                        }
                        else
                        {
                            double length = DesignBeam.GetLength();
                            if (length.IsZero(1e-9))
                                position = 0;
                            else
                                position /= length;
                        }
                    }
                    else
                    {
                        if (OnMember)
                        {
                            position = Member.Geometry.GetLength()*position;
                        }
                        else
                        {
                            position = DesignBeam.GetLength()*position;
                        }
                    }
                    Modify();
                }
            }
        }
        
        public bool OnMember
        {
            get { return onMember; }
            set
            {
                if (onMember != value)
                {
                    onMember = value;
                    if (onMember)
                    {
                        // Finds the beam coordinate, then subtracts the member's begin offset.
                        // Example: beam length 20, member starting at 5 with length 10, relative
                        // beam position 0.5 gives absPos 10 - 5 = 5, stored as 5/10 = 0.5 on the
                        // member. The Relative flag itself is unchanged.
                        double absPos = (Relative ? DesignBeam.GetLength()*position : position) -
                                        DesignBeam.GetBeginPositionOnMember(Member);
                        if (Relative)
                        {
                            position = absPos/this.member.Geometry.GetLength();
                        }
                        else
                        {
                            position = absPos;
                        }
                    }
                    else
                    {
                        // Reverse direction: the member coordinate plus the member's begin offset
                        // gives the beam coordinate. In relative mode it is divided by the beam
                        // length, with 0 for a zero-length beam. The member is not re-resolved
                        // here.
                        double absPos = (Relative ? member.Geometry.GetLength()*position : position) +
                                        DesignBeam.GetBeginPositionOnMember(Member);
                        if (Relative)
                        {
                            double length = DesignBeam.GetLength();
                            if (length.IsZero(1e-9))
                                position = 0;
                            else
                                position = absPos/length;
                        }
                        else
                        {
                            position = absPos;
                        }
                    }

                    Modify();
                }
            }
        }

        public double AbsolutePositionOnMember
        {
            get
            {
                // Distance from the member start. A beam-based value is converted by subtracting
                // the member's begin offset, e.g. beam length 20, relative 0.75 and offset 5 give
                // 15 - 5 = 10.
                if (OnMember)
                {
                    if (Relative)
                        return Member.Geometry.GetLength()*Position;
                    return Position;
                }
                if (Relative)
                    return DesignBeam.GetLength()*Position - DesignBeam.GetBeginPositionOnMember(Member);
                return Position - DesignBeam.GetBeginPositionOnMember(Member);
            }
        }

        public double RelativePositionOnMember
        {
            get
            {
                // For a zero-length member the fraction is 1 when the absolute position lies more
                // than 1e-10 past the start, and 0 otherwise.
                if (Member.Geometry.GetLength().IsZero(1e-9))
                {
                    if (AbsolutePositionOnMember.IsGreater(0, 1e-10))
                        return 1;
                    return 0;
                }
                return AbsolutePositionOnMember/Member.Geometry.GetLength();
            }
        }

        public double TotalPosition
        {
            get
            {
                // Position along the design beam in absolute units. A member-based value has the
                // member's begin offset added, and in the relative on-member case a missing member
                // yields 0.
                if (OnMember)
                {
                    if (Relative)
                    {
                        if (Member != null)
                            return (DesignBeam.GetBeginPositionOnMember(Member) +
                                    position*Member.Geometry.GetLength());
                        return 0;
                    }
                    return (DesignBeam.GetBeginPositionOnMember(Member) + position);
                }
                if (Relative)
                    return DesignBeam.GetLength()*position;
                return position;
            }
        }

        public ICheckDesignBeamPosition CheckPositon
        {
            get { return checkPosition; }
            // Only code in this assembly can assign the check position; IsAssignedCheckPosition
            // reports whether one is set.
            internal set { checkPosition = value; }
        }

        public ISingleCheckSection SingleCheckSection
        {
            get { return singleCheckSection; }
            // Unlike Result and Check, this and TendonsInLpt are assigned without calling Modify.
            set { singleCheckSection = value; }
        }

        public bool IsAssignedCheckPosition
        {
            get { return checkPosition != null; }
        }

        public IEnumerable<ITendon> TendonsInLpt
        {
            get { return tendonsInLpt; }
            set { tendonsInLpt = value; }
        }

        public IResultCheckBase Result
        {
            get { return result; }
            set
            {
                if (!ReferenceEquals(result, value))
                {
                    result = value;
                    Modify();
                }
            }
        }

        public bool Check
        {
            get { return check; }
            set
            {
                if (check != value)
                {
                    check = value;
                    Modify();
                }
            }
        }

        #region Fields

        private IMember1D member;
        private bool onMember = true;
        private double position;

        private bool relative;

        private bool check;

        /// <summary>
        /// The fields marked NonSerialized hold runtime links and results and are left out of
        /// serialization.
        /// </summary>
        [NonSerialized] private IResultCheckBase result;

        [NonSerialized] private ICheckDesignBeamPosition checkPosition;

        [NonSerialized] private ISingleCheckSection singleCheckSection;

        [NonSerialized] private WeakReference designBeam;

        [NonSerialized] private IEnumerable<ITendon> tendonsInLpt;

        #endregion
    }
}

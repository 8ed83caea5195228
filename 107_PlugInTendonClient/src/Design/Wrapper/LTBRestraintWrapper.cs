/*
 * Presents an LTBRestraintData record as bindable properties, turning stored lengths into display
 * strings in the current units and parsing user strings back into stored values. The record keeps
 * begin and end points as fractions of MemberLength, so the absolute-position properties multiply
 * by MemberLength and convert from internal units on read, and convert to internal units and
 * divide by MemberLength on write. Each setter returns early when the value is unchanged and
 * otherwise calls CommitChanges. The TrySet methods parse and range-check user input and return a
 * message on failure; only when the input passes do they hand the same string to the matching
 * property setter, which parses it again.
 */
using PlugIn.TendonService.Design.DataContract;

using SyneLin.Common;

using System;
using System.Collections.Generic;

namespace PlugIn.TendonClient.Design.Wrapper
{
    /// <summary>
    /// Wrapper over <see cref="LTBRestraintData"/>.
    /// </summary>
    public class LTBRestraintWrapper : DiWrapper<LTBRestraintData>
    {
        /// <summary>
        /// Runs once per type and puts the four length-valued property names into
        /// myUnitPropertyTable, each with the value 1; the capacity of 4 matches these four
        /// entries, and a new length property would need its own entry here.
        /// </summary>
        static LTBRestraintWrapper()
        {
            myUnitPropertyTable = new Dictionary<string, int>(4);
            myUnitPropertyTable[nameof(Distance)] = 1;
            myUnitPropertyTable[nameof(BeginPointAbsPosition)] = 1;
            myUnitPropertyTable[nameof(EndPointAbsPosition)] = 1;
            myUnitPropertyTable[nameof(MemberLength)] = 1;
        }

        /// <summary>
        /// The Unity attribute marks this as the constructor the container uses when it resolves
        /// the wrapper, and the container is passed on to the base class.
        /// </summary>
        [Unity.InjectionConstructor]
        public LTBRestraintWrapper(Unity.IUnityContainer unity) : base(unity) { }

        /// <summary>
        /// GetID and SetID read and write the record's ID, so the base class can identify a record
        /// without knowing its type.
        /// </summary>
        public override int GetID(LTBRestraintData from)
        {
            return from.ID;
        }

        public override void SetID(LTBRestraintData to, int id)
        {
            to.ID = id;
        }

        /// <summary>
        /// Copies every stored field except ID, so the target keeps its own identity. The absolute
        /// positions are not fields; the target derives them from the copied fractions and
        /// MemberLength.
        /// </summary>
        public override void Copy(LTBRestraintData from, LTBRestraintData to)
        {
            to.IsDistributed = from.IsDistributed;
            to.IsEquallyspaced = from.IsEquallyspaced;
            to.IsRepeated = from.IsRepeated;
            to.Distance = from.Distance;
            to.RepeatN = from.RepeatN;
            to.RestraintType = from.RestraintType;
            to.RestraintOrientation = from.RestraintOrientation;
            to.BeginPointRelPosition = from.BeginPointRelPosition;
            to.EndPointRelPosition = from.EndPointRelPosition;
            to.MemberLength = from.MemberLength;
            to.MemberID = from.MemberID;
        }

        /// <summary>
        /// Gets the relative position (0 .. 1).
        /// </summary>
        public string BeginPointRelPosition
        {
            get
            {
                double value = this.myValue.BeginPointRelPosition;
                return SyneLin.Common.Utilities.GetDisplayString(ref value, "4376");
            }
            set
            {
                // Parses the string as a fraction and skips the commit only on exact equality.
                // Unlike TrySetBeginPointAbsPosition, no range check is made here.
                double newValue = SyneLin.Common.Utilities.ParseD(value);

                if (this.myValue.BeginPointRelPosition == newValue)
                {
                    return;
                }

                this.myValue.BeginPointRelPosition = newValue;
                CommitChanges();
            }
        }

        /// <summary>
        /// Works like BeginPointRelPosition: a fraction of the member length, shown and parsed with
        /// the same format argument and not range-checked.
        /// </summary>
        public string EndPointRelPosition
        {
            get
            {
                double value = this.myValue.EndPointRelPosition;
                return SyneLin.Common.Utilities.GetDisplayString(ref value, "4376");
            }
            set
            {
                double newValue = SyneLin.Common.Utilities.ParseD(value);

                if (this.myValue.EndPointRelPosition == newValue)
                {
                    return;
                }

                this.myValue.EndPointRelPosition = newValue;
                CommitChanges();
            }
        }

        /// <summary>
        /// Gets the absolute position (in current units).
        /// </summary>
        public string BeginPointAbsPosition
        {
            get
            {
                // Derived on each read, for example a fraction of 0.25 on an internal length of 8
                // gives 2 internal units before conversion to current units.
                double value = this.FromInternalLength(this.myValue.BeginPointRelPosition * this.myValue.MemberLength);
                return SyneLin.Common.Utilities.GetDisplayString(ref value, "4376");
            }
            set
            {
                double value2 = this.FromInternalLength(this.myValue.BeginPointRelPosition * this.myValue.MemberLength);
                // Compares the current display string with the input through AreDoublesEqual
                // instead of comparing raw doubles, so input that matches what the user already
                // sees does not trigger a commit.
                if (DiWrapper_Base.AreDoublesEqual(SyneLin.Common.Utilities.GetDisplayString(ref value2, "4376"), value))
                {
                    return;
                }

                double newValue = SyneLin.Common.Utilities.ParseD(value);
                double newValueInternal = this.ToInternalLength(newValue);
                // Converts back to a fraction, for example 2 internal units on a member length of
                // 8 stores 0.25, so the absolute position follows the member if its length changes
                // later.
                this.myValue.BeginPointRelPosition = newValueInternal / this.myValue.MemberLength;
                CommitChanges();
            }
        }

        /// <summary>
        /// The setter does the validation of double value setter (<see cref="BeginPointAbsPosition"/>).
        /// </summary>
        /// <remarks>
        /// Validation is needed since the value is user input string in absolute units.
        /// </remarks>
        /// <param name="value">Value in current units.</param>
        /// <returns>Null if OK, error string otherwise.</returns>
        public string TrySetBeginPointAbsPosition(string value)
        {
            double newValue;
            // A string that does not parse returns the message at once and leaves the record
            // unchanged.
            if (!SyneLin.Common.Utilities.TryParseD(value, out newValue))
            {
                return StringResources.Double_number_required;
            }

            double newValueInternal = this.ToInternalLength(newValue);
            // A nodal restraint may lie anywhere on the member, from 0 to MemberLength. Any other
            // type must not pass the current end point. In both cases the lower bound allows
            // values down to -0.0000001, so a zero that picked up rounding error in unit
            // conversion is still accepted.
            if (this.RestraintType == LTBRestraintType.Nodal)
            {
                if (newValueInternal < -0.0000001 || newValueInternal > this.myValue.MemberLength)
                {
                    string minString = StringResources.Value_out_of_range;
                    double min = 0;
                    double value3 = this.FromInternalLength(this.myValue.MemberLength);
                    // Formats the range message with the bounds as display strings in current
                    // units, followed by the short label of the member length units.
                    return String.Format(minString, SyneLin.Common.Utilities.GetDisplayString(ref min, "4376"), SyneLin.Common.Utilities.GetDisplayString(ref value3, "4376"), GetMemberLengthUnits(this).LabelShort);
                }
            }
            else if (newValueInternal < -0.0000001 || newValueInternal > this.myValue.EndPointRelPosition * this.myValue.MemberLength)
            {
                string minString = StringResources.Value_out_of_range;
                double min = 0;
                double value3 = this.FromInternalLength(this.myValue.EndPointRelPosition * this.myValue.MemberLength);
                return String.Format(minString, SyneLin.Common.Utilities.GetDisplayString(ref min, "4376"), SyneLin.Common.Utilities.GetDisplayString(ref value3, "4376"), GetMemberLengthUnits(this).LabelShort);
            }

            // Goes through the property setter, so the change check and CommitChanges run as for
            // any other write.
            BeginPointAbsPosition = value;
            return null;
        }

        /// <summary>
        /// Gets the absolute position (in current units).
        /// </summary>
        public string EndPointAbsPosition
        {
            get
            {
                double value = this.FromInternalLength(this.myValue.EndPointRelPosition * this.myValue.MemberLength);
                return SyneLin.Common.Utilities.GetDisplayString(ref value, "4376");
            }
            set
            {
                double value2 = this.FromInternalLength(this.myValue.EndPointRelPosition * this.myValue.MemberLength);
                // Same display-string comparison as in BeginPointAbsPosition, applied to the end
                // point.
                if (DiWrapper_Base.AreDoublesEqual(SyneLin.Common.Utilities.GetDisplayString(ref value2, "4376"), value))
                {
                    return;
                }

                double newValue = SyneLin.Common.Utilities.ParseD(value);
                double newValueInternal = this.ToInternalLength(newValue);
                // Stores the end as a fraction of MemberLength, mirroring the begin-point setter.
                this.myValue.EndPointRelPosition = newValueInternal / this.myValue.MemberLength;
                CommitChanges();
            }
        }

        /// <summary>
        /// The setter does the validation of double value setter (<see cref="EndPointAbsPosition"/>).
        /// </summary>
        /// <remarks>
        /// Validation is needed since the value is user input string in absolute units.
        /// </remarks>
        /// <param name="value">Value in current units.</param>
        /// <returns>Null if OK, error string otherwise.</returns>
        public string TrySetEndPointAbsPosition(string value)
        {
            double newValue;
            if (!SyneLin.Common.Utilities.TryParseD(value, out newValue))
            {
                return StringResources.Double_number_required;
            }

            double newValueInternal = this.ToInternalLength(newValue);
            // The end must lie between the current begin point and MemberLength, with no tolerance
            // below the begin point. The message therefore shows the begin point as its lower
            // bound.
            if ((newValueInternal < this.myValue.BeginPointRelPosition * this.myValue.MemberLength) || newValueInternal > this.myValue.MemberLength)
            {
                string minString = StringResources.Value_out_of_range;
                double value2 = this.FromInternalLength(this.myValue.BeginPointRelPosition * this.myValue.MemberLength);
                double value3 = this.FromInternalLength(this.myValue.MemberLength);
                return String.Format(minString, SyneLin.Common.Utilities.GetDisplayString(ref value2, "4376"), SyneLin.Common.Utilities.GetDisplayString(ref value3, "4376"), GetMemberLengthUnits(this).LabelShort);
            }

            // Only reached after validation; the setter re-parses the same string and commits when
            // the value changes.
            EndPointAbsPosition = value;
            return null;
        }

        /// <summary>
        /// Read-only here; the length changes only through SetMemberReference, and that also shifts
        /// both absolute positions because they are derived from it.
        /// </summary>
        public string MemberLength
        {
            get
            {
                double value = this.FromInternalLength(this.myValue.MemberLength);
                return SyneLin.Common.Utilities.GetDisplayString(ref value, "4376");
            }
        }

        public int MemberID
        {
            get
            {
                return this.myValue.MemberID;
            }
        }

        /// <summary>
        /// RepeatN and the flag and enum properties below follow one pattern: an exact comparison,
        /// then an assignment and a single CommitChanges, so writing the same value again commits
        /// nothing.
        /// </summary>
        public int RepeatN
        {
            get
            {
                return this.myValue.RepeatN;
            }
            set
            {
                if (this.myValue.RepeatN == value)
                {
                    return;
                }

                this.myValue.RepeatN = value;
                CommitChanges();
            }
        }

        public bool IsRepeated
        {
            get
            {
                return this.myValue.IsRepeated;
            }
            set
            {
                if (this.myValue.IsRepeated == value)
                {
                    return;
                }

                this.myValue.IsRepeated = value;
                CommitChanges();
            }
        }

        public bool IsDistributed
        {
            get
            {
                return this.myValue.IsDistributed;
            }
            set
            {
                if (this.myValue.IsDistributed == value)
                {
                    return;
                }

                this.myValue.IsDistributed = value;
                CommitChanges();
            }
        }

        public string Distance
        {
            get
            {
                double value;
                // For a distributed restraint the displayed distance is computed and the stored
                // Distance is ignored; otherwise the stored value is shown.
                if (this.IsDistributed)
                {
                    // With one repetition or fewer there is no spacing to divide, so the whole
                    // member length is shown, and this also keeps the division below from using
                    // zero or a negative count.
                    if (this.RepeatN <= 1)
                    {
                        value = this.FromInternalLength(this.myValue.MemberLength);
                    }
                    else
                    {
                        // Divides the length from the begin point to the member end into RepeatN -
                        // 1 gaps, for example a length of 10, a begin fraction of 0.2 and RepeatN
                        // of 5 give (10 - 2) / 4 = 2 internal units.
                        value = this.FromInternalLength((this.myValue.MemberLength - this.myValue.MemberLength * this.myValue.BeginPointRelPosition) / (this.RepeatN - 1));
                    }
                }
                else
                {
                    value = this.FromInternalLength(this.myValue.Distance);
                }

                return SyneLin.Common.Utilities.GetDisplayString(ref value, "4376");
            }
            set
            {
                double newValue = SyneLin.Common.Utilities.ParseD(value);
                double newValueInternal = this.ToInternalLength(newValue);
                // The comparison is made in internal units after conversion, so the stored
                // Distance is always internal and only the display is in current units.
                if (this.myValue.Distance == newValueInternal)
                {
                    return;
                }

                this.myValue.Distance = newValueInternal;
                CommitChanges();
            }
        }

        /// <summary>
        /// The setter does the validation of double value setter (<see cref="Distance"/>).
        /// </summary>
        /// <remarks>
        /// Validation is needed since the value is user input string in absolute units.
        /// </remarks>
        /// <param name="value">Value in current units.</param>
        /// <returns>Null if OK, error string otherwise.</returns>
        public string TrySetDistance(string value)
        {
            double newValue;
            if (!SyneLin.Common.Utilities.TryParseD(value, out newValue))
            {
                return StringResources.Double_number_required;
            }

            double newValueInternal = this.ToInternalLength(newValue);
            // Distance is allowed from 0, with the same small negative tolerance as the begin
            // point, up to the full member length, whatever the restraint type.
            if (newValueInternal < -0.0000001 || newValueInternal > this.myValue.MemberLength)
            {
                string minString = StringResources.Value_out_of_range;
                double min = 0;
                double value2 = this.FromInternalLength(this.myValue.MemberLength);
                return String.Format(minString, SyneLin.Common.Utilities.GetDisplayString(ref min, "4376"), SyneLin.Common.Utilities.GetDisplayString(ref value2, "4376"), GetMemberLengthUnits(this).LabelShort);
            }

            // While IsDistributed is set, this stored value does not show in the Distance getter,
            // which computes its own spacing.
            Distance = value;
            return null;
        }

        public LTBRestraintType RestraintType
        {
            get
            {
                return this.myValue.RestraintType;
            }
            set
            {
                if (this.myValue.RestraintType == value)
                {
                    return;
                }

                this.myValue.RestraintType = value;
                CommitChanges();
            }
        }

        public bool IsEquallyspaced
        {
            get
            {
                return this.myValue.IsEquallyspaced;
            }
            set
            {
                if (this.myValue.IsEquallyspaced == value)
                {
                    return;
                }

                this.myValue.IsEquallyspaced = value;
                CommitChanges();
            }
        }

        public LTBRestraintOrientation RestraintOrientation
        {
            get
            {
                return this.myValue.RestraintOrientation;
            }
            set
            {
                if (this.myValue.RestraintOrientation == value)
                {
                    return;
                }

                this.myValue.RestraintOrientation = value;
                CommitChanges();
            }
        }

        /// <summary>
        /// Sets the member ID and length together and commits once, so the record is never
        /// committed with one of them updated and the other stale. The relative positions are kept,
        /// so the absolute positions scale with the new length.
        /// </summary>
        public void SetMemberReference(int memberID, double memberLength)
        {
            this.myValue.MemberID = memberID;
            this.myValue.MemberLength = memberLength;
            CommitChanges();
        }
    }
}

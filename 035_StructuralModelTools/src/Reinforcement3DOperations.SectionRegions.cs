/*
 * Models reinforcement regions along a member as start and end positions that are either absolute
 * or relative to a total value. Subclasses tie such a range to a single bar, a stirrup set, a
 * reinforced section or a list of other regions. ReinforcedSectionRegionBase holds the range and
 * its geometry: conversion between absolute and relative form, ordering, containment, overlap and
 * intersection. The two-range tests refuse to compare a relative range with an absolute one.
 * ReinforcedSectionRegionPosition marks one boundary of such a range with a type code, 1 for start
 * and 2 for end, and can keep the region it came from, while the two enums classify reinforcement
 * by origin and by kind.
 */
namespace StructuralModelTools
{
    using System;
    using System.Collections.Generic;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.StructModel.Structure;

    public static partial class Reinforcement3DOperations
    {

       /// <summary>
        /// It determines where the region is start or end.
        /// </summary>
       public partial class ReinforcedSectionRegionPosition
       {
          /// <summary>
          /// Routes through SetData, so construction and later reassignment set the three fields
          /// the same way.
          /// </summary>
          public ReinforcedSectionRegionPosition(byte _positionType, double _position, ReinforcedSectionRegionBase _parent)
          {
             this.SetData(_positionType, _position, _parent);
          }

          /// <summary>
          /// Type code of the boundary: 1 means start and 2 means end, as written by the
          /// SetStartPosition and SetEndPosition overloads; any other value is neither, so
          /// IsStartPosition and IsEndPosition both return false.
          /// </summary>
          public byte PositionType
          {
             get { return positionType; }
             set { positionType = value; }
          }

          public double Position
          {
             get { return position; }
             set { position = value; }
          }

          public ReinforcedSectionRegionBase Parent
          {
             get { return parent; }
             set { parent = value; }
          }

          /// <summary>
          /// Copies the type, position and parent reference from another instance; the parent
          /// region object itself is shared between both positions, not duplicated.
          /// </summary>
          public void SetData(ReinforcedSectionRegionPosition source)
          {
             positionType = source.positionType;
             position = source.position;
             parent = source.parent;
          }

          public void SetData(byte _positionType, double _position, ReinforcedSectionRegionBase _parent)
          {
             positionType = _positionType;
             position = _position;
             parent = _parent;
          }

          /// <summary>
          /// Reads the region's current StartPosition once, so the stored value does not follow
          /// later changes to the region; a null region throws when its StartPosition is read.
          /// </summary>
          public void SetStartPosition(ReinforcedSectionRegionBase _parent)
          {
             this.SetStartPosition(_parent.StartPosition, _parent);
          }

          /// <summary>
          /// Same as the start overload but takes the region's current EndPosition and sets type
          /// code 2.
          /// </summary>
          public void SetEndPosition(ReinforcedSectionRegionBase _parent)
          {
             this.SetEndPosition(_parent.EndPosition, _parent);
          }

          public void SetStartPosition(double startPosition, ReinforcedSectionRegionBase _parent)
          {
             positionType = 1;
             position = startPosition;
             parent = _parent;
          }

          public void SetEndPosition(double endPosition, ReinforcedSectionRegionBase _parent)
          {
             positionType = 2;
             position = endPosition;
             parent = _parent;
          }

          /// <summary>
          /// These overloads keep no parent, so Parent is null afterwards even if one was set
          /// before.
          /// </summary>
          public void SetStartPosition(double startPosition)
          {
             positionType = 1;
             position = startPosition;
             parent = null;
          }

          public void SetEndPosition(double endPosition)
          {
             positionType = 2;
             position = endPosition;
             parent = null;
          }

          public bool IsStartPosition()
          {
             if (1 == positionType)
                return true;

             return false;
          }

          public bool IsEndPosition()
          {
             if (2 == positionType)
                return true;

             return false;
          }
       }

      /// <summary>
      /// Records whether a region's reinforcement has no origin set, was generated internally or
      /// was imported; NotDefined is 0 and therefore the default value of an unassigned field of
      /// this type.
      /// </summary>
      public enum ReinforcementSourceType : int
      {
         NotDefined, // vychozi hodnota
         InternalGenerated, // vygenerovane vstupem : vyztuzovacim konstruktorem
         ExternalImported // ext importovane vstupem : vyztuzovacim konstruktorem
      }

       /// <summary>
       /// Flags enum: Longitudal is 1 and Stirrup is 2, so Both is 3, and a value can be tested for
       /// either bit with HasFlag or a bitwise and.
       /// </summary>
       [Flags]
       public enum ReinforcementType : int
       {
           /// <summary>
           /// podelna
           /// </summary>
           Longitudal = 1,

           Stirrup = 2,

           /// <summary>
           /// Both
           /// </summary>
           Both = Longitudal | Stirrup
       }

       /// <summary>
       /// Partial Region - Domain INPUT
       /// </summary>
       public class ReinforcedSectionRegionBase
       {
          /// <summary>
          /// True when the positions are fractions of a total length, false when they are absolute
          /// values; SetRelative and SetAbsolute switch it together with the numbers, and the
          /// two-region comparisons throw when the flags differ.
          /// </summary>
          private bool relative;
          private double startPosition;
          private double endPosition;

          public ReinforcedSectionRegionBase()
          {
             relative = false;
             startPosition = 0;
             endPosition = 0;
          }

          /// <summary>
          /// Takes the relative flag and both positions from a rebar pattern through SetData.
          /// </summary>
          public ReinforcedSectionRegionBase(IRebarPatternBase source)
          {
             this.SetData(source);
          }

          public ReinforcedSectionRegionBase(ReinforcedSectionRegionBase source)
          {
             relative = source.relative;
             startPosition = source.startPosition;
             endPosition = source.endPosition;
          }

          public ReinforcedSectionRegionBase(bool _relative, double _startPosition, double _endPosition)
          {
             relative = _relative;
             startPosition = _startPosition;
             endPosition = _endPosition;
          }

          public bool Relative
          {
             get { return this.relative; }
             set { this.relative = value; }
          }

          public double StartPosition
          {
             get { return this.startPosition; }
             set { this.startPosition = value; }
          }

          public double EndPosition
          {
             get { return this.endPosition; }
             set { this.endPosition = value; }
          }

          public void SetData(IRebarPatternBase source)
          {
             relative = source.UseRelativePosition;
             startPosition = source.StartPosition;
             endPosition = source.EndPosition;
          }

          public void SetData(bool _relative, double _startPosition, double _endPosition)
          {
             relative = _relative;
             startPosition = _startPosition;
             endPosition = _endPosition;
          }

          /// <summary>
          /// Divides both positions by totalValue only when the range is still absolute, so a
          /// second call cannot divide twice. Example: start 1.5 and end 4.5 with total 6 become
          /// 0.25 and 0.75. A total below 1E-9, including zero or a negative total, sets both
          /// positions to 0 but still marks the range relative.
          /// </summary>
          public void SetRelative(double totalValue)
          {
             if (false == relative)
             {
                relative = true;

                if (1E-9 > totalValue)
                {
                   // In this case The reinforcedSection isn't defined - so that set startPosition and endPosition to zero
                   startPosition = 0.0;
                   endPosition = 0.0;
                   return;
                }

                startPosition = startPosition / totalValue;
                endPosition = endPosition / totalValue;
             }
          }

          /// <summary>
          /// Inverse of SetRelative: multiplies by totalValue only when the range is relative, so
          /// 0.25 and 0.75 with total 6 become 1.5 and 4.5; a total below 1E-9 zeroes both
          /// positions and leaves the range absolute.
          /// </summary>
          public void SetAbsolute(double totalValue)
          {
             if (true == relative)
             {
                relative = false;

                if (1E-9 > totalValue)
                {
                   // In this case The reinforcedSection isn't defined - so that set startPosition and endPosition to zero
                   startPosition = 0.0;
                   endPosition = 0.0;
                   return;
                }

                startPosition = startPosition * totalValue;
                endPosition = endPosition * totalValue;
             }
          }

          /// <summary>
          /// Orders the range so start is not greater than end, which IsWithin, IsOuterRegion and
          /// IsOverlapped rely on; a reversed range from 5 to 2 becomes 2 to 5.
          /// </summary>
          public void SetIncreasing()
          {
             if (startPosition > endPosition)
             {
                this.Swap();
             }
          }

          public void Swap()
          {
             double swap;

             swap = startPosition;
             startPosition = endPosition;
             endPosition = swap;
          }

          /// <summary>
          /// Both ends are inclusive: with range 2 to 5, the values 2 and 5 are within. If start is
          /// greater than end, no value passes.
          /// </summary>
          public bool IsWithin(double value)
          {
             return ((value >= startPosition) && (value <= endPosition));
          }

          /// <summary>
          /// This Range is outer range in comparing to the inner one.
          /// inner range is located totaly within this one -> true else false
          /// </summary>
          /// <param name="innerRegion"></param>
          public bool IsOuterRegion(ReinforcedSectionRegionBase innerRegion)
          {
             // A relative range and an absolute one would compare fractions with lengths, so the
             // mix is rejected.
             if (relative != innerRegion.relative)
             {
                throw new InvalidOperationException();
             }

             // Containment is inclusive, so a range identical to this one counts as inner.
             if ((innerRegion.startPosition >= this.startPosition) && (innerRegion.endPosition <= this.endPosition))
             {
                return true;
             }

             return false;
          }

          /// <summary>
          /// This Range is outer Range in comparing to the inner Range.
          /// Inner Range is located totaly within this  Range -> true else false
          /// </summary>
          public bool IsOuterRegion(double _startPosition, double _endPosition)
          {
             // Same inclusive test as the region overload, but there is no relative flag to check,
             // so the caller must pass values in the same form as this range.
             if (_startPosition >= this.startPosition)
             {
                if (_endPosition <= this.endPosition)
                {
                   return true;
                }
             }

             return false;
          }

          public bool IsOverlapped(ReinforcedSectionRegionBase other)
          {
             if (relative != other.relative)
             {
                throw new InvalidOperationException();
             }

             // Ranges that only touch do not overlap: 0 to 2 against 2 to 5 gives false because
             // this end, 2, is not greater than the other start, 2; 0 to 3 against 2 to 5 gives
             // true.
             if ((this.endPosition <= other.startPosition) || (this.startPosition >= other.endPosition))
             {
                return false;
             }

             return true;
          }

          /// <summary>
          /// Same strict test for a plain pair of positions, with no check of the relative flag.
          /// </summary>
          public bool IsOverlapped(double _startPosition, double _endPosition)
          {
             if ((this.endPosition <= _startPosition) || (this.startPosition >= _endPosition))
             {
                return false;
             }

             return true;
          }

          /// <summary>
          /// It "picks up" the overlapped parts of the ranges and return the resulting range
          /// </summary>
          public ReinforcedSectionRegionBase MergeWithExisting(ReinforcedSectionRegionBase existingRange)
          {
             if (relative != existingRange.relative)
             {
                throw new InvalidOperationException();
             }

             // Returns null when the ranges do not overlap, including when they only touch;
             // otherwise it builds a new object and leaves both inputs unchanged.
             if (false == this.IsOverlapped(existingRange))
                return null;

             ReinforcedSectionRegionBase resultingRange = new ReinforcedSectionRegionBase();

             resultingRange.relative = relative;

             // The result is the intersection, the larger start with the smaller end: this 1 to 4
             // with existing 2 to 6 gives 2 to 4.
             if (existingRange.startPosition >= this.startPosition)
             {
                resultingRange.startPosition = existingRange.startPosition;
             }
             else
             {
                resultingRange.startPosition = this.startPosition;
             }

             if (existingRange.endPosition <= this.endPosition)
             {
                resultingRange.endPosition = existingRange.endPosition;
             }
             else
             {
                resultingRange.endPosition = this.endPosition;
             }

             return resultingRange;
          }
       }

      /// <summary>
      /// Single bar - Domain INPUT
         /// </summary>
      public class ReinforcedSectionRegionRebarSingle : ReinforcedSectionRegionBase
      {
            /// <summary>
            /// Bar this region applies to; the region's own start, end and relative flag come from
            /// the base class.
            /// </summary>
            private IRebarSingle rebarSingle;
            private IRebarSingleGeometry rebarGeometry;


            public ReinforcedSectionRegionRebarSingle()
            {
                rebarSingle = null;
            }

            public ReinforcedSectionRegionRebarSingle(ReinforcedSectionRegionRebarSingle source)
                : base(source)
            {
                rebarSingle = source.rebarSingle;
            }

            public ReinforcedSectionRegionRebarSingle(bool _relative, double _startPosition, double _endPosition, IRebarSingle _rebarSingle, IRebarSingleGeometry _rebarGeometry)
                :
                base(_relative,  _startPosition, _endPosition)
            {
                rebarSingle = _rebarSingle;
                rebarGeometry = _rebarGeometry;
            }

            public IRebarSingle RebarSingle
            {
                get { return this.rebarSingle; }
                set { this.rebarSingle = value; }
            }

            public IRebarSingleGeometry RebarGeometry
            {
                get { return this.rebarGeometry; }
                set { this.rebarGeometry = value; }
            }

        }

        /// <summary>
        /// Stirrups - Domain INPUT
        /// </summary>
      public class ReinforcedSectionRegionRebarStirrups : ReinforcedSectionRegionBase
      {
            private IRebarStirrups rebarStirrups;
            private IRebarSingleGeometry rebarGeometry;
            /// <summary>
            /// Spacing between successive stirrups, stored as given with no check for zero or
            /// negative values.
            /// </summary>
            private double distanceBetweenStirrups;

            public ReinforcedSectionRegionRebarStirrups()
            {
                rebarStirrups = null;
            }

            public ReinforcedSectionRegionRebarStirrups(ReinforcedSectionRegionRebarStirrups source)
                : base(source)
            {
                rebarStirrups = source.rebarStirrups;
            }

            public ReinforcedSectionRegionRebarStirrups(bool _relative,
                double _startPosition, double _endPosition, double _distanceBetweenStirrups, IRebarStirrups _rebarStirrups, IRebarSingleGeometry _rebarGeometry) :
                base(_relative, _startPosition, _endPosition)
            {
                rebarStirrups = _rebarStirrups;
                rebarGeometry = _rebarGeometry;
                distanceBetweenStirrups = _distanceBetweenStirrups;
            }

            public IRebarStirrups RebarStirrups
            {
                get { return this.rebarStirrups; }
                set { this.rebarStirrups = value; }
            }

            public IRebarSingleGeometry RebarGeometry
            {
                get { return this.rebarGeometry; }
                set { this.rebarGeometry = value; }
            }

            public double DistanceBetweenStirrups
            {
                get { return this.distanceBetweenStirrups; }
                set { this.distanceBetweenStirrups = value; }
            }


        }

        /// <summary>
        /// ReinforcedSection - Domain INPUT
        /// </summary>
      public class ReinforcedSectionRegion : ReinforcedSectionRegionBase
      {
         /// <summary>
         /// Reinforced section assigned to the range; it can be null, since the group constructor
         /// without a section passes null.
         /// </summary>
         private IReinforcedSection reinforcedSection;

         public ReinforcedSectionRegion()
         {
         }

         public ReinforcedSectionRegion(ReinforcedSectionRegion source)
            : base(source)
         {
            reinforcedSection = source.reinforcedSection;
         }

         public ReinforcedSectionRegion(bool _relative, double _startPosition, double _endPosition, IReinforcedSection _reinforcedSection)
                :
            base(_relative, _startPosition, _endPosition)

         {
            reinforcedSection = _reinforcedSection;
         }

         public IReinforcedSection ReinforcedSection
         {
            get { return this.reinforcedSection; }
            set { this.reinforcedSection = value; }
         }
      }

       /// <summary>
       /// ReinforcedSectionGroup - Domain INPUT
       /// </summary>
      public class ReinforcedSectionRegionGroup : ReinforcedSectionRegion
      {
         /// <summary>
         /// Child regions collected by Add; the group's own range and section come from
         /// ReinforcedSectionRegion, and the list keeps insertion order and duplicates.
         /// </summary>
         private List<ReinforcedSectionRegionBase> group;

         public ReinforcedSectionRegionGroup()
            : base()
         {
            group = new List<ReinforcedSectionRegionBase>();
         }

         public ReinforcedSectionRegionGroup(bool _relative, double _startPosition, double _endPosition)
             : base(_relative, _startPosition, _endPosition, null)
         {
            group = new List<ReinforcedSectionRegionBase>();
         }

         public ReinforcedSectionRegionGroup(bool _relative, double _startPosition, double _endPosition, IReinforcedSection _reinforcedSection)
             : base(_relative, _startPosition, _endPosition, _reinforcedSection)
         {
            group = new List<ReinforcedSectionRegionBase>();
         }

         /// <summary>
         /// The setter replaces the list that Add appends to, so items added earlier are no longer
         /// reached through Group.
         /// </summary>
         public List<ReinforcedSectionRegionBase> Group
         {
            get { return this.group; }
            set { this.group = value; }
         }

         public void Add(ReinforcedSectionRegionBase item)
         {
            group.Add(item);
         }
      }
   }
}

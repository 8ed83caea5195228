/*
 * Finds, for a design member made of several 1D members, the system length that covers a position
 * in a buckling direction, and turns the system length parts into results with absolute start and
 * end distances along the design member. GetSystemLengths walks the parts of a system length, asks
 * the per-part overload for each section and drops consecutive repeats. It then measures Start and
 * End through TryGetPositionOnDesignMember, which uses IsTurned to flip positions on members
 * flagged with TurnAxis. The protected GetSystemLengthDG maps a position on one beam to a global
 * part index, passes it to GetSystemLengthBennie and collects the chain of members from the begin
 * member to the end member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using CI.Common.CheckMember;
using CI.DataModel;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.Services.Common.ServiceOne
{
    public partial class SystemLengthProvider : ISystemLengthProvider
    {
        #region Protected functions
        /// <summary>
        /// Results come back only through the ref parameters. BegPos, EndPos, BegID, EndID and
        /// VectorBeam are reset first, so if Beam is not among dm.Items the method returns with
        /// them empty and lPosPart unchanged.
        /// </summary>
        protected void GetSystemLengthDG(IDesignMember dm, SystemLength1D sysL, BucklingDirection Direction, double Position, IMember1D Beam,
            ref int lPosPart, ref double BegPos, ref IMember1D BegID, ref double EndPos, ref IMember1D EndID, ref List<CTurnedMember1D> VectorBeam,
            ref double beginDistOnSysLength, ref double endDistOnSysLength, ref TypeOfInputBuckling typeOfInputBuckling, ref double kk, ref double kk2,
            ref double dSysLength, ref double mcr, ref ConsoleDefinition consoleDefinition)
        {
            BegPos = 0;
            BegID = null;
            EndPos = 0;
            EndID = null;
            VectorBeam = null;
            VectorBeam = new List<CTurnedMember1D>();

            bool found = false;
            // lPos counts the parts of every member before Beam, so parts are numbered across the
            // whole design member; sysL is indexed in the same order as dm.Items.
            long lPos = 0;
            MemberInSystemLength memberInSystemLength = null;
            for (int i = 0; i < dm.Items.Count; i++)
            {
                if ((dm.Items[i] as IMember1D).Id == Beam.Id)
                {
                    found = true;
                    memberInSystemLength = sysL[i];
                    break;
                }
                lPos += sysL[i].Parts.Count;
            }

            if (!found)
            {
                return;
            }

            // LocalLPosPart is a part index, with 0.3 added when Position falls before a part
            // rather than on it. Example: three parts before Beam, Beam's parts at 0, 0.5 and 1,
            // and Position 0.7 give 2.3 + 3 = 5.3, which is truncated to lPosPart 5 at the end.
            double LocalLPosPart = 0;
            int partIndex = 0;
            found = false;
            foreach (ISystemLengthPart part in memberInSystemLength.Parts)
            {
                double actPos = part.RelPosition;
                if (actPos == Position)
                {
                    LocalLPosPart = partIndex;
                    found = true;
                    break;
                }
                // For W and FW, a part up to 0.0002 below Position still matches when it belongs
                // to Beam; for example Position 0.5001 with a part at 0.5 gives partIndex + 0.3.
                if (Direction == BucklingDirection.W | Direction == BucklingDirection.FW)
                {
                    if (actPos > Position - 0.0002)
                    {
                        if (part.Member.Id == Beam.Id)
                        {
                            LocalLPosPart = partIndex + 0.3;
                            found = true;
                            break;
                        }
                    }
                }
                if (actPos > Position)
                {
                    LocalLPosPart = partIndex + 0.3;
                    found = true;
                    break;
                }
                partIndex++;
            }

            // A Position past every part maps to the part count, one past the last index.
            if (!found)
            {
                LocalLPosPart = partIndex;
            }
            LocalLPosPart += lPos;

            int beginEndIdShift = 0;
            // The fractional index goes to GetSystemLengthBennie together with the begin and end
            // outputs by ref; the loop below works on BegID and EndID as they are after this call.
            found = GetSystemLengthBennie(sysL, LocalLPosPart, Direction, Position, ref beginEndIdShift, ref BegID, ref BegPos, ref EndID, ref EndPos, ref dSysLength, ref beginDistOnSysLength, ref endDistOnSysLength, ref kk, ref kk2, ref consoleDefinition);
            bool trigger = false;
            int lastPartId = 0;
            // Collects members into VectorBeam in dm.Items order, starting at BegID (or at the
            // first item when BegID is null) and stopping at EndID.
            for (int i = 0; i < dm.Items.Count; i++)
            {
                IMember1D act = dm.Items[i] as IMember1D;
                if (BegID == null || BegID.Id == act.Id)
                {
                    trigger = true;
                }

                int End = 0;

                if (trigger)
                {
                    CTurnedMember1D turnedMember = new CTurnedMember1D();
                    turnedMember.Add(act);
                    // A member is flagged as turned when its start point is not the end point of
                    // the member collected before it; lastPartId 0 means nothing has been
                    // collected yet, so the first member is never turned.
                    if (lastPartId != (turnedMember.OriginalMember.Elements[0].Segment.StartPoint as IModelItem).Id && lastPartId != 0)
                    {
                        turnedMember.TurnAxis = true;
                    }
                    else
                    {
                        turnedMember.TurnAxis = false;
                    }
                    lastPartId = (turnedMember.OriginalMember.Elements[turnedMember.OriginalMember.Elements.Count - 1].Segment.EndPoint as IModelItem).Id;
                    End = act.Id;
                    VectorBeam.Add(turnedMember);
                }

                // If EndID is reached before BegID was met, trigger is still off and End stays 0,
                // so EndID is added on its own before the loop stops.
                if (EndID != null)
                {
                    if (EndID.Id == act.Id && BegID != null)
                    {
                        if (EndID.Id != BegID.Id)
                        {
                            if (End != EndID.Id)
                            {
                                CTurnedMember1D turnedMember = new CTurnedMember1D();
                                turnedMember.Add(EndID);
                                if (lastPartId != (turnedMember.OriginalMember.Elements[0].Segment.StartPoint as IModelItem).Id && lastPartId != 0)
                                {
                                    turnedMember.TurnAxis = true;
                                }
                                else
                                {
                                    turnedMember.TurnAxis = false;
                                }
                                VectorBeam.Add(turnedMember);
                                break;
                            }
                        }
                    }
                    if (EndID.Id == act.Id)
                    {
                        break;
                    }
                }
            }

            // Truncation drops the 0.3 marker and leaves the index of the part at or after
            // Position.
            lPosPart = (int)LocalLPosPart;
        }

        #endregion

        #region Public functions
        /// <summary>
        /// Each part yields one section; trigger is true only for the first call.
        /// </summary>
        public IEnumerable<ISystemLengthResult> GetSystemLengths(BucklingDirection direction, ISystemLength1D sl, IDesignMember dm)
        {
            List<ISystemLengthResult> result = new List<ISystemLengthResult>(sl.Parts.Count);
            ISystemLengthResult previous = null;
            bool trigger = true;
            foreach (ISystemLengthPart prt in sl.Parts)
            {
                GetSystemLengthDG(direction, prt.RelPosition, prt.Member, sl, dm, trigger, out var currentSection);
                trigger = false;
                // A section whose start and end members and positions equal those of the section
                // just added is skipped. Only neighbours are compared, so repeats with another
                // section between them are kept.
                if (previous != null)
                {
                    if (currentSection.StartMember == previous.StartMember)
                    {
                        if (currentSection.EndMember == previous.EndMember)
                        {
                            if (currentSection.Start == previous.Start)
                            {
                                if (currentSection.End == previous.End)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                }
                previous = currentSection;
                result.Add(currentSection);
            }

            // Start and End are passed as lengths along their member (relative false) and turned
            // into distances from the start of the design member. The cast expects every result to
            // be a SystemLengthResult, and a member that is not found leaves the distance at 0.
            foreach (var item in result)
            {
                TryGetPositionOnDesignMember(dm, item.StartMember, IsTurned(item.TurnedMembers, item.StartMember), item.Start, false, out var relPos, out var absPos);
                (item as SystemLengthResult).AbsoluteStart = absPos;

                TryGetPositionOnDesignMember(dm, item.EndMember, IsTurned(item.TurnedMembers, item.EndMember), item.End, false, out relPos, out absPos);
                (item as SystemLengthResult).AbsoluteEnd = absPos;
            }

            return result;
        }

        private bool IsTurned(IEnumerable<CTurnedMember1D> turnedMembers, IMember1D member)
        {
            // A member with no entry in the list counts as not turned.
            CTurnedMember1D m = turnedMembers.FirstOrDefault(t => t.OriginalMember == member);
            return m?.TurnAxis == true;
        }

        /// <summary>
        /// Returns false with both outputs 0 when member is not in dm.Items. Example: items of
        /// length 2 and 3, the second as member, absolute position 1 and turned: position becomes 3
        /// - 1 = 2, absPos is 2 + 2 = 4 and relPos is 4 / 5 = 0.8.
        /// </summary>
        private bool TryGetPositionOnDesignMember(IDesignMember dm, IMember1D member, bool turned, double position, bool relative, out double relPos, out double absPos)
        {
            absPos = relPos = 0;
            double length = 0;
            foreach (var item in dm.Items)
            {
                IMember1D mem = (IMember1D)item;
                if (mem == member)
                {
                    // for turned members invert absolute position 
                    if (turned)
                    {
                        position = relative ? 1 - position : mem.Length() - position;                        
                    }
                    if (relative)
                    {
                        position = position * mem.Length();
                    }
                    absPos = length + position;
                    relPos = absPos / dm.Items.Sum(modelItem =>  (modelItem as IMember1D).Length());
                    return true;
                }
                length += mem.Length();
            }
            return false;
        }

        #endregion
    }
}

/*
 * Derives buckling system-length data for a member. It finds the system length the member belongs
 * to, locates the requested position among that length's parts, and returns the begin and end
 * members and positions, the ordered chain of members between them with their traversal direction,
 * and buckling coefficients. The public GetSystemLength resets every output, then runs
 * GetSystemLengthLoc and after it GetSupportCoeffs, handing the part index found by the first to
 * the second. GetSupportCoeff turns a point support's fixity into flags. ConnectedMem recursively
 * gathers unsupported members that have no system length and are joined end to end along the same
 * axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Structure;
using GALVENO;
using CI.Geometry3D;
using CI.DataModel;

namespace GALVENO.Services.Common.ServiceOne
{
    public partial class SystemLengthProvider : ISystemLengthProvider
    {
        /// <summary>
        /// Raises a coefficient to 1 only when the matching fixity component, taken through matrix,
        /// exceeds 0.1 in magnitude. Coefficients are never lowered, so any value passed in
        /// survives otherwise, and a null support leaves all five unchanged. The moment component
        /// about x is not read.
        /// </summary>
        private void GetSupportCoeff(IPointSupportNode psn, Matrix44 matrix, ref double coeffx, ref double coeffy, ref double coeffz, ref double coeffMy, ref double coeffMz)
        {
            if (psn == null)
            {
                return;
            }

            Vector3D fv, mv;
            psn.GetFixityFullyToWithRightForces(matrix, out fv, out mv);

            // The threshold is 0.1 rather than zero, so a component of 0.05 counts as free and 0.5
            // as fixed.
            double onezero = 0.1;
            if (Math.Abs(fv.x) > onezero)
            {
                coeffx = 1.0E0;
            }
            if (Math.Abs(fv.y) > onezero)
            {
                coeffy = 1.0E0;
            }
            if (Math.Abs(fv.z) > onezero)
            {
                coeffz = 1.0E0;
            }            
            if (Math.Abs(mv.y) > onezero)
            {
                coeffMy = 1.0E0;
            }
            if (Math.Abs(mv.z) > onezero)
            {
                coeffMz = 1.0E0;
            }            
        }
        
        /// <summary>
        /// Recursively inserts into listM every member that continues StructMemb in a straight line
        /// through an unsupported end. actInx is the insertion point, shared across the recursion
        /// by ref, so the list stays ordered along the chain.
        /// </summary>
        private void ConnectedMem(ref IList<IMember1D> listM, ref int actInx, IMember1D StructMemb)
        {
            IPoint3D p1 = StructMemb.GetStructuralModel().GetGeometry3D(StructMemb.GetAllPointsOnMember()[0].Position);
            StructMemb.GetStructuralModel().GetMainUcsOf3DSpaceObject(StructMemb);
            // First axis of the local system at the start point, normalised so the dot product
            // below is the cosine between the two members' axes.
            Vector3D ycoor = Vector3D.Normalize(StructMemb.GetStructuralModel().GetLocalUcsCsTransformationMatrix(StructMemb.GetAllPointsOnMember()[0].Position).GetAxis(0));

            IPoint3D p2 = StructMemb.GetStructuralModel().GetGeometry3D(StructMemb.GetAllPointsOnMember()[StructMemb.GetAllPointsOnMember().Length - 1].Position);
            Vector3D ycoorEnd = Vector3D.Normalize(StructMemb.GetStructuralModel().GetLocalUcsCsTransformationMatrix(StructMemb.GetAllPointsOnMember()[StructMemb.GetAllPointsOnMember().Length - 1].Position).GetAxis(0));

            IContainer<IMember1D> members = serviceInputParam.GetAnalysisModel().GetContainer<IMember1D>();
            double epsilon = 0.0001;
            foreach (IMember1D s in members)
            {
                if (s.Id != StructMemb.Id)
                {
                    ISystemLength1D sl1D = null;
                    // While temporary update data is being built, system lengths are read from
                    // that dictionary instead of the stored ones, so members already placed in it
                    // during this pass count as assigned.
                    if (myCreateTempDataForUpdate == true)
                    {
                        myTempDataForUpdate.TryGetValue(s.Id, out sl1D);
                    }
                    else
                    {
                        sl1D = GetSystemLength(s);
                    }

                    // Only members not yet in any system length can join the chain, and the
                    // Contains check stops a member being added twice as the recursion revisits
                    // neighbours.
                    if (sl1D == null)
                    {
                        if (listM.Contains(s))
                            continue;

                        bool Connected = false;
                        bool Connected2 = false;
                        // An empty list accepts any candidate. Otherwise the candidate's first
                        // point must share its id with the first point of the list's first member.
                        if (listM.Count <= 0 || s.GetAllPointsOnMember()[0].Id == listM[0].GetAllPointsOnMember()[0].Id)
                        {
                            IPoint3D p1a = s.GetStructuralModel().GetGeometry3D(s.GetAllPointsOnMember()[0].Position);
                            IPoint3D p2a = s.GetStructuralModel().GetGeometry3D(s.GetAllPointsOnMember()[s.GetAllPointsOnMember().Length - 1].Position);


                            // Backward neighbour: StructMemb has no begin support and the
                            // candidate ends exactly where StructMemb starts.
                            if (StructMemb.BeginSupport == null && p1.Equals(p2a))
                            {
                                Vector3D ycoor1a = Vector3D.Normalize(s.GetStructuralModel().GetLocalUcsCsTransformationMatrix(s.GetAllPointsOnMember()[s.GetAllPointsOnMember().Length - 1].Position).GetAxis(0));
                                // Parallel or antiparallel axes both pass. A dot of -0.99995 gives
                                // |0.99995 - 1| = 5e-5, below 1e-4, so the members are connected.
                                Connected = Math.Abs(Math.Abs(ycoor.x * ycoor1a.x + ycoor.y * ycoor1a.y + ycoor.z * ycoor1a.z) - 1.0) < epsilon;
                            }
                            else if (StructMemb.EndSupport == null && p2.Equals(p1a))
                            {
                                Vector3D ycoor1a = Vector3D.Normalize(s.GetStructuralModel().GetLocalUcsCsTransformationMatrix(s.GetAllPointsOnMember()[0].Position).GetAxis(0));
                                Connected2 = Math.Abs(Math.Abs(ycoorEnd.x * ycoor1a.x + ycoorEnd.y * ycoor1a.y + ycoorEnd.z * ycoor1a.z) - 1.0) < epsilon;
                            }

                            if (Connected)
                            {
                                // A backward neighbour goes in at actInx, ahead of the current
                                // member. The recursion extends the chain further back before
                                // actInx advances past the inserted member.
                                listM.Insert(actInx, s);
                                ConnectedMem(ref listM, ref actInx, s);
                                actInx++;
                            }
                            if (Connected2)
                            {
                                // A forward neighbour goes right after the current position, and
                                // actInx moves onto it before recursing, so members found further
                                // forward land after it.
                                listM.Insert(actInx + 1, s);
                                actInx++;
                                ConnectedMem(ref listM, ref actInx, s);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public entry point. It returns neutral outputs when the beam has no system length, and
        /// otherwise fills them through GetSystemLengthLoc and GetSupportCoeffs.
        /// </summary>
        public void GetSystemLength(BucklingDirection direction, double Position, IMember1D Beam, out double BegPos, out IMember1D BegID, out double EndPos, out IMember1D EndID, out List<CTurnedMember1D> VectorBeam, out double beginDistOnSysLength, out double endDistOnSysLength, out TypeOfInputBuckling typeOfInputBuckling, out double kk, out double kk2, out double dSysLength, out double mcr, out ConsoleDefinition consoleDefinition, out bool console, out TypeOfInputBuckling typeOfInputBucklingMcr)
        {
            // Every out value is reset first, so any early return inside the helpers leaves zeros,
            // nulls, defaults and false.
            BegPos = EndPos = beginDistOnSysLength = endDistOnSysLength = kk = kk2 = dSysLength = mcr = 0.0; BegID = EndID = null; VectorBeam = null; typeOfInputBuckling = typeOfInputBucklingMcr = default(TypeOfInputBuckling); consoleDefinition = default(ConsoleDefinition); console = false;
            int lPosPart = 0;

            SystemLength1D sl1D = GetActSystemLength(Beam, null);

            GetSystemLengthLoc(sl1D, direction, Position, Beam, ref lPosPart, ref BegPos, ref BegID, ref EndPos, ref EndID, ref VectorBeam, ref beginDistOnSysLength, ref endDistOnSysLength, ref typeOfInputBuckling, ref kk, ref kk2, ref dSysLength, ref mcr, ref consoleDefinition);
            // This call must follow GetSystemLengthLoc, because it consumes lPosPart and the begin
            // and end members and positions that call computed.
            GetSupportCoeffs(sl1D, lPosPart, Beam, Position, direction, 
                BegID, BegPos, EndID, EndPos, 
                ref typeOfInputBuckling, ref kk, ref kk2, ref dSysLength, ref mcr, ref console, ref typeOfInputBucklingMcr);
        }

        /// <summary>
        /// Uses sl1D when one is given, otherwise the beam's own system length. The result is null
        /// when neither is a SystemLength1D.
        /// </summary>
        private SystemLength1D GetActSystemLength(IModelItem Beam, ISystemLength1D sl1D)
        {
            SystemLength1D sl = null;
            if(sl1D == null)
            {
                sl = GetSystemLength(Beam as IMember1D) as SystemLength1D;
                if (sl == null)
                    return null;
            }
            else
            {
                sl = sl1D as SystemLength1D;
            }
            return sl;
        }
        
        /// <summary>
        /// Finds the global part index of Position within the system length and asks GetBegEndPos
        /// for the bounds. It then builds VectorBeam as the run of members from BegID to EndID,
        /// each flagged Turning when traversed against its point order.
        /// </summary>
        protected virtual void GetSystemLengthLoc(ISystemLength1D sl1D, BucklingDirection Direction, double Position, IMember1D Beam, 
            ref int lPosPart, ref double BegPos, ref IMember1D BegID, 
            ref double EndPos, ref IMember1D EndID, ref List<CTurnedMember1D> VectorBeam,
            ref double beginDistOnSysLength, ref double endDistOnSysLength, 
            ref TypeOfInputBuckling typeOfInputBuckling, ref double kk, ref double kk2, ref double dSysLength, ref double mcr,
            ref ConsoleDefinition consoleDefinition)
        {
            BegPos = 0;
            BegID = null;
            EndPos = 0;
            EndID = null;
            VectorBeam = null;

            SystemLength1D sl = GetActSystemLength(Beam, sl1D);
            if (sl == null) return;
            VectorBeam = new List<CTurnedMember1D>();
            bool bbb = false;
            long cc = 0;
            MemberInSystemLength memberInSl = null;
            // cc counts the parts of every member that precedes Beam, which turns a local part
            // index into an index across the whole system length.
            foreach (MemberInSystemLength mem in sl.Members)
            {
                if (mem.Member.Id == Beam.Id)
                {
                    bbb = true;
                    memberInSl = mem;
                    break;
                }

                cc = cc + mem.SystemLengthParts.Length;
            }

            // Beam is not a member of this system length, so VectorBeam stays an empty list and
            // lPosPart stays 0.
            if (bbb == false) return;
            
            double lPos = 0;
            int act = 0;
            bbb = false;
            act = 0;
            // Exact position match gives the part index itself. Landing before a part gives that
            // index plus 0.3, marking a position between parts.
            foreach (ISystemLengthPart sp in memberInSl.SystemLengthParts)
            {
                double tempPos = sp.Position;
                if (tempPos == Position)
                {
                    lPos = act;
                    bbb = true;
                    break;
                }

                // For kyb and kzb, a part lying up to 2e-4 before Position still counts as
                // reached, provided the part belongs to Beam.
                if (Direction == BucklingDirection.kyb || Direction == BucklingDirection.kzb)
                {
                    if (tempPos > Position - 2E-4)
                    {//tol
                        if (sp.Member.Id == Beam.Id)
                        {
                            lPos = act + 0.3;
                            bbb = true;
                            break;
                        }

                    }
                }

                if (tempPos > Position)
                {
                    lPos = act + 0.3;
                    bbb = true;
                    break;
                }
                act++;
            }
            // Position lies beyond every part, so the index equals the part count.
            if (bbb == false) lPos = act;
            
            // Example: preceding members hold 3 and 2 parts, so cc = 5. With parts at 0, 0.5 and
            // 1.0 and Position 0.7, the part at 1.0 gives act 2, so lPos = 2.3 and then 7.3.
            lPos = lPos + cc;

            int tt = 0;
            // The fractional lPos is passed on unchanged; only lPosPart at the end is truncated.
            GetBegEndPos(sl, lPos, Direction, Position, ref tt, ref BegID, ref BegPos, ref EndID, ref EndPos, 
                ref dSysLength, ref beginDistOnSysLength, ref endDistOnSysLength,
                ref kk, ref kk2, ref consoleDefinition);

            bool bcc = false;
            int tts = 0;
            // Collection starts at the member matching BegID, or at the first member when BegID is
            // null. It continues until EndID is reached.
            foreach (MemberInSystemLength mem in sl.Members)
            {
                if (BegID == null || BegID.Id == mem.Member.Id)
                {
                    bcc = true;
                }
                int tbeg = 0;
                if (bcc)
                {
                    CTurnedMember1D vb = new CTurnedMember1D();
                    vb.SetMember(mem.Member);
                    // tts holds the last point id of the previously added member, with 0 meaning
                    // none yet. If this member does not start at that point, it runs reversed.
                    if (tts != mem.Member.GetAllPointsOnMember()[0].Id && tts != 0)
                    {
                        vb.Turning = true;
                    }
                    else
                    {
                        vb.Turning = false;
                    }
                    tts = mem.Member.GetAllPointsOnMember()[mem.Member.GetAllPointsOnMember().Length - 1].Id;
                    tbeg = mem.Member.Id;

                    VectorBeam.Add(vb);
                }
                if (EndID != null)
                {
                    if (EndID.Id == mem.Member.Id && BegID != null)
                    {
                        if (EndID.Id != BegID.Id)
                        {
                            // tbeg is still 0 here when EndID was reached before collection
                            // started. EndID is then appended on its own, with its direction
                            // judged against tts.
                            if (tbeg != EndID.Id)
                            {                                

                                CTurnedMember1D vb = new CTurnedMember1D();
                                vb.SetMember(EndID);
                                if (tts != mem.Member.GetAllPointsOnMember()[0].Id)
                                {
                                    vb.Turning = true;
                                }
                                else
                                {
                                    vb.Turning = false;
                                }

                                VectorBeam.Add(vb);
                                break;
                            }
                        }
                    }

                    if (EndID.Id == mem.Member.Id)
                    {
                        break;
                    }
                }
            }

            // Truncation drops the 0.3 marker, so 7.3 becomes part 7.
            lPosPart = (int)lPos;
        }
    }
}

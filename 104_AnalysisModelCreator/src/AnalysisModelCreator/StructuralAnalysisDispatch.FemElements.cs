/*
 * Builds the blade FEM elements of the analysis model from the 1D members. For each member it
 * first resolves a mapper between a design member and its compound check template and caches it.
 * It then walks every element that has a segment and gets that segment's sub-end points, either
 * reused from k2.SubEndsBySegment or newly subdivided. One blade is made for each pair of
 * consecutive sub-ends that can be located on the imperfect segment. Each blade receives nodes,
 * which are replaced by new connection nodes where member releases apply, plus a physical type
 * from the section at its mid parameter, releases, a local frame and a running number. The blades
 * are added to k2.Entities and grouped under the source element number in k2.ElementToElements.
 */
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry3D;
using CI.Math;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

namespace AnalysisModelCreator
{
    /// <summary>
    /// Class representing a structural analysis dispatch.
    /// </summary>
    public partial class StructuralAnalysisDispatch
    {
        /// <summary>
        /// Creates FEM elements for the 1D members. Every element of a member is divided at its sub ends.
        /// </summary>
        /// <param name="k2">Analysis model.</param>
        /// <param name="checkMembersWithRatios">Member list</param>
        /// <param name="structuralModel">Structural model</param>
        /// <param name="allInitImperfections">Initial imperfections of points</param>
        /// <param name="physMembershapes">Physical types by key</param>
        /// <param name="imperfectionMap">Imperfection records of the elements</param>
        private void CreateFemElements(AnalysisModelK2 k2, IEnumerable<IMember1D> checkMembersWithRatios, IStructuralModel structuralModel,
            IEnumerable<IInitialImperfectionOfPoint> allInitImperfections, IDictionary<ElementKey, PhysicalType1DComp> physMembershapes, ImperfectionMap imperfectionMap)
        {
            // Numbering restarts at originElemen1DId on every call, and each blade created takes
            // the current value before it is incremented, so blade numbers are consecutive within
            // one call.
            lastElemen1DId = originElemen1DId;
            IList<IPoint3D> subEnds = new List<IPoint3D>();
            // Two-level cache, keyed by compound member and then by design member, so one
            // DesignMemberCheckMemberMapper is built per pair and shared by every check member
            // that resolves to the same pair.
            IDictionary<ICompoundCheckMember1D, IDictionary<IDesignMember, DesignMemberCheckMemberMapper>> memberMappingDict
                = new Dictionary<ICompoundCheckMember1D, IDictionary<IDesignMember, DesignMemberCheckMemberMapper>>();
            foreach (IMember1D checkMember in checkMembersWithRatios)
            {
                // Stays null when no design-executed check template is found, and is then passed
                // as null to FindReinforcedSection for all of this member's elements.
                DesignMemberCheckMemberMapper strategy = null;
                ICompoundCheckMember1D bestCompoundMember;
                IDesignMember bestDesignMember;
                if (CompoundCheckMemberHelper.TryGetDesignExecutedCheckTemplate(structuralModel, checkMember, out bestCompoundMember, out bestDesignMember))
                {
                    if (!memberMappingDict.TryGetValue(bestCompoundMember, out IDictionary<IDesignMember, DesignMemberCheckMemberMapper> memberMapping))
                    {
                        memberMapping = new Dictionary<IDesignMember, DesignMemberCheckMemberMapper>();
                        memberMappingDict.Add(bestCompoundMember, memberMapping);
                    }
                    if (!memberMapping.TryGetValue(bestDesignMember, out strategy))
                    {
                        strategy = new DesignMemberCheckMemberMapper(structuralModel, ToMappedMember(bestCompoundMember.CheckTemplate.Owner as IDesignMember), ToMappedMember(bestDesignMember));
                        memberMapping.Add(bestDesignMember, strategy);
                    }
                }

                foreach (IElement1D ironElement in checkMember.Elements1D)
                {
                    // Elements without a segment produce no blades and get no entry in
                    // ElementToElements.
                    if (ironElement.Segment == null)
                    {
                        continue;
                    }

                    IList<IFemElement1D> elements = new List<IFemElement1D>();
                    // After a reuse, subEnds refers to the list stored in k2.SubEndsBySegment, so
                    // it is replaced at the end of the element loop to keep the next subdivision
                    // from writing into that stored list.
                    if (k2.SubEndsBySegment.ContainsKey(ironElement.Segment))
                    {
                        subEnds = k2.SubEndsBySegment[ironElement.Segment];
                    }
                    else
                    {
                        this.SubdivideMemberToSubends(ironElement.Segment, k2, subEnds, allInitImperfections);
                    }

                    // The imperfect segment is used only to find the parameters of the sub-end
                    // points, while node numbers and lengths still come from the sub-end points
                    // themselves.
                    ISegment3D ironSegmentIdea3D = ApplyInitialImperfections(ironElement.Segment, allInitImperfections);

                    // n sub-ends give at most n-1 blades, for example 4 sub-ends give 3 blades;
                    // fewer than 2 sub-ends give none.
                    for (int k = 0; k < subEnds.Count - 1; k++)
                    {
                        IFemElement1D bladeElement = new FemElement1D(FemElement1DType.Blade);
                        IPoint3D startPoint = subEnds[k];
                        IPoint3D endPoint = subEnds[k + 1];

                        double startParam = 0;
                        double endParam = 0;
                        bool startOK = ironSegmentIdea3D.GetParam(startPoint, out startParam, 1e-05, 0.0001, false);
                        bool endOK = ironSegmentIdea3D.GetParam(endPoint, out endParam, 1e-05, 0.0001, false);
                        // A pair whose points cannot be located on the imperfect segment within
                        // the tolerances is skipped silently and uses up no element number.
                        if (startOK && endOK)
                        {
                            // The nodes start as the model item numbers of the sub-end points, so
                            // every sub-end point must be an IModelItem.
                            bladeElement.BeginNode = (startPoint as IModelItem).Number;
                            bladeElement.EndNode = (endPoint as IModelItem).Number;
                            bool isStartConnectionSection = CompareIron1DByMemberRelease(bladeElement.BeginNode, ironElement, checkMember);
                            bool isEndConnectionSection = CompareIron1DByMemberReleaseEnd(bladeElement.EndNode, ironElement, checkMember);
                            // At a release connection section, a copy of the point is processed
                            // against k2.Nodes, and the node read from the first entry of the list
                            // becomes the begin node. CreateConnectionsLoads then receives the
                            // original point number together with that new node id.
                            if (isStartConnectionSection)
                            {
                                List<IPoint3D> list = new List<IPoint3D>();
                                this.ProcessFemNode(new Point3D(startPoint), k2.Nodes, list, null);
                                Node node = list[0] as Node;
                                bladeElement.BeginNode = node.Id;
                                CreateConnectionsLoads((startPoint as IModelItem).Number, bladeElement.BeginNode, k2);
                            }

                            if (isEndConnectionSection)
                            {
                                List<IPoint3D> list = new List<IPoint3D>();
                                this.ProcessFemNode(new Point3D(endPoint), k2.Nodes, list, null);
                                Node node = list[0] as Node;
                                bladeElement.EndNode = node.Id;
                                CreateConnectionsLoads((endPoint as IModelItem).Number, bladeElement.EndNode, k2);
                            }

                            // Mid parameter of the blade, for example start 0.25 and end 0.5 give
                            // 0.375. It is used both to match an imperfection record by X and to
                            // choose the section.
                            double averageOffset = (startParam + endParam) * 0.5;
                            ImperfectionRecord imperfection = null;
                            // The imperfection stays null unless the map holds records for this
                            // element and one of them has an X nearly equal to the mid parameter.
                            if (imperfectionMap.ReleasesByElement != null && imperfectionMap.ReleasesByElement.Any<KeyValuePair<IElement1D, IList<ImperfectionRecord>>>())
                            {
                                IList<ImperfectionRecord> endsDatas = null;
                                if (imperfectionMap.ReleasesByElement.TryGetValue(ironElement, out endsDatas))
                                {
                                    imperfection = endsDatas.FirstOrDefault(t => t.X.IsNearlyEqual(averageOffset));
                                }
                            }
                            object section = FindReinforcedSection(structuralModel, ironElement, averageOffset, checkMember, bestCompoundMember, strategy);
                            PhysicalType1DGeneral physicalType = CreatePhEl(k2, section, structuralModel.Settings.AnalysisSettings, physMembershapes, imperfectionMap, imperfection);

                            bladeElement.SetPhysicalType(physicalType.Id);
                            SetReleases(startParam, endParam, ironElement, bladeElement);
                            IMatrix44 trans = null;
                            // With imperfections present, the frame is built from two matrices.
                            // One comes from the points at the same parameters on the unperturbed
                            // segment, the other from the sub-end points. Their translation
                            // vectors are combined into a Matrix44 anchored at subEnds[k].
                            if (allInitImperfections != null && allInitImperfections.Any())
                            {
                                IPoint3D pStart = null;
                                // A parameter at an end of the segment (0 within 1e-9, or 1 within
                                // 1e-10) takes the segment's own end point instead of evaluating
                                // it. The GetPoint results are not checked.
                                if (startParam.IsNearlyEqual(0, 1e-9))
                                {
                                    pStart = ironElement.Segment.StartPoint;
                                }
                                else
                                {
                                    pStart = new Point3D();
                                    bool resStart = ironElement.Segment.GetPoint(startParam, out pStart);
                                }

                                IPoint3D pEnd = null;
                                if (endParam.IsNearlyEqual((double)1, 1e-10))
                                {
                                    pEnd = ironElement.Segment.EndPoint;
                                }
                                else
                                {
                                    pEnd = new Point3D();
                                    bool resEnd = ironElement.Segment.GetPoint(endParam, out pEnd);
                                }

                                IMatrix44 imperfectMatrix = GetMatrixMan(ironElement, pStart, pEnd);
                                IMatrix44 matrix44 = GetMatrixMan(ironElement, subEnds[k], subEnds[k + 1]);

                                var vecNew = imperfectMatrix.GetTranslation() + matrix44.GetInverseTranslation();
                                var tr = matrix44.GetInverseTranslation() + vecNew;
                                IPoint3D pnt = subEnds[k];
                                var g = matrix44.GetInverseTranslation();
                                trans = new Matrix44(pnt, g.Clone2(), vecNew.Clone2(), tr.Clone2());
                            }
                            else
                            {
                                // Without imperfections, the frame comes directly from the two
                                // sub-end points.
                                trans = GetMatrixMan(ironElement, subEnds[k], subEnds[k + 1]);
                            }

                            // Rebars are processed with the final frame before the local axes are
                            // copied from it.
                            ProcessRebars(trans, bladeElement, subEnds[k], subEnds[k + 1]);
                            // The local axes are taken from the inverse rotation of the frame, so
                            // they match the frame later given to SetLocalCoordinateSystem along
                            // with the element's RotationRx.
                            bladeElement.LocalX = trans.GetInverseRotation().DirectionX;
                            bladeElement.LocalY = trans.GetInverseRotation().DirectionY;
                            bladeElement.LocalZ = trans.GetInverseRotation().DirectionZ;
                            bladeElement.SetLocalCoordinateSystem(trans, ironElement.RotationRx, k2.Settings);
                            bladeElement.Number = lastElemen1DId;
                            k2.Entities.Add(bladeElement);
                            // The length is the straight-line distance between the sub-end points,
                            // not a length measured along the segment.
                            bladeElement.Length = GeomOperation.Distance(startPoint, endPoint);
                            elements.Add(bladeElement);
                            lastElemen1DId++;
                        }
                    }

                    // Keyed by the source element number. The list is empty when none of the
                    // element's sub-end pairs could be located.
                    int originId = ironElement.Number;
                    k2.ElementToElements.Add(originId, elements);
                    // A new list is taken so the next element starts from no sub-ends when it is
                    // subdivided.
                    subEnds = new List<IPoint3D>();
                }
            }
        }
    }
}

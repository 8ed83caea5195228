/*
 * Converts between the structural model's members and the connection and reinforced-section
 * models. One group derives member geometry, the supports lying on a member, its member kind and
 * its design and reinforced sections. Another packs a section id and group, bar or stirrup ids
 * into one integer, which keys the rebar and stirrup groups stored on a reinforced design member.
 * UpdateReinforcedDesignMember relies on those keys to match, update, add and remove groups and
 * bars. It also builds a straight shared shape for longitudinal bars and a hooked 3D shape for
 * each stirrup. CorrectBoltGrids swaps wrapped plates for their inner plates in every connector
 * grid.
 */
namespace SyneLin.ConnectionBuilder.Substructure
{
    using SyneLin.Connections.Constants;
    using SyneLin.Connections.DesignModel;
    using SyneLin.Connections.Model;
    using SyneLin.Connections.DesignModel.Bolt;
    using SyneLin.Connections.Generators;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using SyneLin.Connections.Loading;
    using CM = GALVENO.StructModel;
    using CI = GALVENO;
    using Materials = GALVENO.StructModel.Libraries.Material;
    using SyneLin.Connections.Structure;
    using SyneLin.Connections.Substructure;
    using GALVENO.StructModel.Structure;
    using CI.Geometry3D;
    using CI.Geometry2D;
    using static CI.GiCL2D.Path2D;
    using CI.Common.CheckMember;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Libraries.CrossSection;
    using System.Windows;
    using SyneLin.Connections.Exception;

    /// <summary>
    /// Stateless helpers: every method works only on its arguments, so calls need no fixed order
    /// except that the id packers and unpackers must use the same bit layout.
    /// </summary>
    public static class StructureBuilderTools
    {
        #region Structural model

        /// <summary>
        /// Gets the DM geometry with excentricity.
        /// </summary>
        /// <param name="dm">The dm.</param>
        public static global::CI.Geometry3D.IPolyLine3D GetDMGeometryWithExcentricity(IDesignMember dm)
        {
            // Collects every element segment of the design member into one polyline, in member
            // order and then element order, after shifting each end by its eccentricity.
            var memberSet = new global::CI.Geometry3D.PolyLine3D() as global::CI.Geometry3D.IPolyLine3D;
            foreach (IMember1D m in dm.Members)
            {
                // Null entries in the member list are skipped and add no segments.
                if (m != null)
                {
                    // One local coordinate system, taken at the member's mid position (0.5), is
                    // used for all of its elements, so the eccentricities are read as local
                    // offsets in that frame.
                    var lcs = m.GetLcsOnPosition(0.5);
                    var transMatrix = new Matrix44(lcs.AxisX, lcs.AxisY, lcs.AxisZ);

                    foreach (IElement1D element in m.Elements1D)
                    {
                        var excentricityBegin = new Point3D(element.EccentricityBeginX, element.EccentricityBeginY, element.EccentricityBeginZ);
                        // The begin and end offsets are rotated into global coordinates before
                        // being added, because the segment points are global.
                        var exceptBegGlobal = transMatrix.TransformToGCS(excentricityBegin);
                        var excentricityEnd = new Point3D(element.EccentricityEndX, element.EccentricityEndY, element.EccentricityEndZ);
                        var exceptEndGlobal = transMatrix.TransformToGCS(excentricityEnd);

                        // The segment is cloned, so the element's own geometry is not shifted.
                        var worldSegment = element.LineSegment.CloneSegment(true);
                        worldSegment.StartPoint.X += exceptBegGlobal.X;
                        worldSegment.StartPoint.Y += exceptBegGlobal.Y;
                        worldSegment.StartPoint.Z += exceptBegGlobal.Z;

                        worldSegment.EndPoint.X += exceptEndGlobal.X;
                        worldSegment.EndPoint.Y += exceptEndGlobal.Y;
                        worldSegment.EndPoint.Z += exceptEndGlobal.Z;

                        memberSet.Add(worldSegment);
                    }

                }
            }

            return memberSet;
        }

        /// <summary>
        /// Gets the supports.
        /// </summary>
        /// <param name="memberModel">The member model.</param>
        /// <param name="supports">The supports.</param>
        public static IList<CI.StructModel.Structure.IPointSupportNode> GetSupports(IMemberInSubstructureModel memberModel, ICollection<CI.StructModel.Structure.IPointSupportNode> supports)
        {
            // A null or empty support collection returns null instead of an empty list. Callers
            // must tell this case apart from a member with no supports on it, which returns an
            // empty list.
            if (supports != null && supports.Count > 0)
            {
                var result = new List<CI.StructModel.Structure.IPointSupportNode>();
                foreach (IMember1D mem in memberModel.DesignMember.DesignMember.Members.OfType<IMember1D>())
                {
                    // Each segment gives both its start and end point, so a point shared by two
                    // consecutive segments is visited twice and its support can be added twice.
                    foreach (var geoPoint in mem.Geometry.Segments.SelectMany<global::CI.Geometry3D.ISegment3D, global::CI.Geometry3D.IPoint3D>(s => new[] { s.StartPoint, s.EndPoint }))
                    {
                        // The == on interface-typed points is reference equality, so a support
                        // matches only if it holds the very same point object as the member
                        // geometry.
                        var support = supports.FirstOrDefault(s => s.GeoPoint == geoPoint);
                        if (support != null)
                        {
                            result.Add(support);
                        }
                    }
                }

                return result;
            }
            return null;
        }

        /// <summary>
        /// Gets the type of the member.
        /// </summary>
        /// <param name="member1D">The member1 d.</param>
        public static MemberType GetMemberType(CI.StructModel.Structure.IMember1D member1D)
        {
            // Beam is the fallback for any member kind the switch does not list.
            MemberType type = MemberType.Beam;

            switch (member1D.Member1DType)
            {
                case CI.StructModel.Structure.Member1DType.Beam:
                    type = MemberType.Beam;
                    break;
                case CI.StructModel.Structure.Member1DType.Brace:
                    // Braces are mapped to Column, the same as columns.
                    type = MemberType.Column;
                    break;
                case CI.StructModel.Structure.Member1DType.Column:
                    type = MemberType.Column;
                    break;
                case CI.StructModel.Structure.Member1DType.Undefined:
                    type = MemberType.Beam;
                    break;
                case CI.StructModel.Structure.Member1DType.Universal:
                    type = MemberType.Universal;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Gets the design section.
        /// </summary>
        /// <param name="rdm">The RDM.</param>
        /// <param name="member1D">The member1 d.</param>
        /// <returns></returns>
        public static IDesignMemberReinforcedSection GetDesignSection(IReinforcedDesignMember rdm, IMember1D member1D)
        {
            // Only the first element is used, so the section found or created belongs to that
            // element.
            var csFirstElement = member1D.Elements1D.FirstOrDefault();
            var section = rdm.GetReinforcedSection(csFirstElement);
            if (section == null)
            {
                // When the first element has no section yet, one is added, so the method returns a
                // section whenever AddReinforcedSection succeeds.
                section = rdm.AddReinforcedSection(csFirstElement, null);
            }
            return section;
        }

        /// <summary>
        /// Gets the reinforced section.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="member1D">The member1 d.</param>
        /// <param name="memberType">Type of the member.</param>
        public static IReinforcedSection GetReinforcedSection(IDesignMemberReinforcedSection section, IMember1D member1D, MemberType memberType)
        {
            // The cross-section always comes from the begin of the first element, whether a new
            // reinforced section is created or an existing one is updated.
            var csFirstElement = member1D.Elements1D.FirstOrDefault();
            var reinfSection = section.ReinforcedSection as IReinforcedSection;
            if (reinfSection == null)
            {
                reinfSection = new ReinfSection(csFirstElement.CrossSectionBegin);
                // Id -1 marks a section created here. Ids composed from it are shifted by -1 << 10
                // = -1024, so group 5 gives 5 - 1024 = -1019.
                reinfSection.Id = -1;
                section.ReinforcedSection = reinfSection;
            }
            else
            {
                reinfSection.CrossSection = csFirstElement.CrossSectionBegin;
            }

            // The shape type is recognised from the member kind first, and the checked shape types
            // are then based on that result.
            reinfSection.AutoRecognizeShapeType(memberType);
            reinfSection.CheckShapeTypes(null, null, reinfSection.ShapeType, true);

            return reinfSection;
        }

        /// <summary>
        /// Packs the group into bits 0–9, the section into bits 10 and up, and the bar into bits 24
        /// and up. For example, section 2, group 5 and bar 3 give 5 + 2048 + 3·16777216 = 50333701.
        /// </summary>
        public static int GetLongBarId(int reinfSectId, int groupId, int barId)
        {
            return groupId + (reinfSectId << 10) + (barId << 24);
        }


        /// <summary>
        /// Reverses GetLongBarId: 50333701 &amp; 0x3FF = 5 is the group, bits 10–23 give section 2,
        /// and bits 24–30 give bar 3. The round trip is exact only for groups below 1024, sections
        /// below 16384 and bars below 128.
        /// </summary>
        public static int GetOriginalLongBarId(int barId, out int reinfSectId, out int groupId)
        {
            groupId = (barId & 0x3FF);
            reinfSectId = (barId & 0xFFFC00) >> 10;
            return (barId & 0x7F000000) >> 24;
        }

        /// <summary>
        /// Reverses GetLongGroupId with the same masks: bits 0–9 hold the group and bits 10–23 hold
        /// the section.
        /// </summary>
        public static int GetOriginalLongGroupId(int groupId, out int reinfSectId)
        {
            reinfSectId = (groupId & 0xFFFC00) >> 10;
            return (groupId & 0x3FF);
        }

        /// <summary>
        /// Gives the same value as GetLongBarId with bar 0. For example, section 2 and group 5 give
        /// 2053.
        /// </summary>
        public static int GetLongGroupId(int reinfSectId, int groupId)
        {
            return groupId + (reinfSectId << 10);
        }

        /// <summary>
        /// Uses the same packing as GetLongGroupId, so a group and its shape get equal ids.
        /// </summary>
        public static int GetLongShapeId(int reinfSectId, int groupId)
        {
            return groupId + (reinfSectId << 10);
        }

        /// <summary>
        /// Adds 0x40000000 (bit 30) to the group-style packing. For example, section 2 and stirrup
        /// 1 give 1 + 2048 + 1073741824 = 1073743873, which differs by that constant from the long
        /// group id for the same inputs.
        /// </summary>
        public static int GetStirrupId(int reinfSectId, int stirrupId)
        {
            return stirrupId + (reinfSectId << 10) + 0x40000000;
        }

        /// <summary>
        /// Matches GetStirrupId, so a stirrup group and its shape get equal ids.
        /// </summary>
        public static int GetStirrupShapeId(int reinfSectId, int stirrupId)
        {
            return stirrupId + (reinfSectId << 10) + 0x40000000;
        }

        /// <summary>
        /// Copy reinforce section from DM to RDM.
        /// </summary>
        /// <param name="rdm">Target reinforced design member.</param>
        /// <param name="designMember">Source design member.</param>
        /// <param name="section">Source design member section.</param>
        /// <param name="reinfSection">Source reinforced section.</param>
        [System.Obsolete]
        public static void UpdateReinforcedDesignMember(IReinforcedDesignMember rdm, IDesignMember designMember, IDesignMemberReinforcedSection section, IReinforcedSection reinfSection)
        {
            // Main part
            IRebarShape sharedShape = new RebarShape();
            // All longitudinal bars of this update share one straight shape that runs along local
            // X from 0 to the summed length of the design member's members.
            IRebarPolyLine3D sharedFullGeometry = new RebarPolyLine3D();
            double beamLength = 0;
            for (int i = 0; i < designMember.Members.Count; i++)
            {
                // Every member is cast to IMember1D here. A member that is not one gives null and
                // fails on the Geometry call.
                beamLength += (designMember.Members[i] as IMember1D).Geometry.GetLength();
            }

            sharedFullGeometry.StartPoint = new RebarPoint3D(0, 0, 0);
            sharedFullGeometry.Add(new RebarSegment3DLine(new RebarPoint3D(beamLength, 0, 0)));
            sharedShape.SourceGeometry = sharedFullGeometry;

            List<int> oldLongGroupId = new List<int>();

            //all rebars by section
            var oldGroupsForSection = rdm.RebarSingleGroupList.Where(it => it.Value.ReinforcedSection == section).ToDictionary(it => it.Key, it => it.Value);

            foreach (CI.Services.Concrete.ReinforcedSection.IReinfBarsGroupBase group in reinfSection.LongReinf.Groups)
            {
                int groupId = GetLongGroupId(reinfSection.Id, group.Id);

                if (oldGroupsForSection.ContainsKey(groupId))
                {
                    List<int> oldBarSId = new List<int>();

                    // An existing group keeps its identity and bars: only its name, patterns and
                    // bar list are brought into line with the section.
                    oldGroupsForSection[groupId].Name = group.Name;

                    if (oldGroupsForSection[groupId].ExistingPartsPattern == null)
                    {
                        oldGroupsForSection[groupId].ExistingPartsPattern = new List<IRebarSingleGroupPattern>();
                        // A group without patterns gets one default pattern, so the loops below
                        // always have at least one pattern to fill.
                        oldGroupsForSection[groupId].ExistingPartsPattern.Add(new RebarSingleGroupPattern(true, 0, 1));
                    }

                    oldGroupsForSection[groupId].Id = groupId;
                    
                    foreach (IReinfBarBase bar in group.Bars)
                    {
                        int barId = GetLongBarId(reinfSection.Id, group.Id, bar.Id);

                        // Bars are matched by packed id. A matching bar is updated in place; any
                        // other bar is created and added.
                        if (oldGroupsForSection[groupId].Rebars.Any(it => barId == it.Id))
                        {
                            IRebarSingle rSingle = oldGroupsForSection[groupId].GetRebarSingle(barId);
                            rSingle.Diameter = bar.Diameter;
                            rSingle.Material = bar.Material as IMatReinforcement;
                            // The bar's 2D centre point in the section becomes its Y and Z offset
                            // in the member frame, while X runs along the shared straight shape.
                            rSingle.Translation = new global::CI.Geometry3D.Vector3D(0, bar.CentrePoint.X, bar.CentrePoint.Y);
                            rSingle.RotationXrad = 0.0;
                            rSingle.RebarShape = sharedShape;
                            rSingle.SetRebarParentElement(designMember);
                            oldBarSId.Add(barId);
                        }
                        else
                        {
                            IRebarSingle rSingle = new RebarSingle();
                            rSingle.Id = barId;
                            rSingle.Diameter = bar.Diameter;
                            rSingle.Material = bar.Material as IMatReinforcement;
                            rSingle.Translation = new global::CI.Geometry3D.Vector3D(0, bar.CentrePoint.X, bar.CentrePoint.Y);
                            rSingle.RotationXrad = 0.0;
                            rSingle.RebarShape = sharedShape;
                            rSingle.SetRebarParentElement(designMember);

                            oldGroupsForSection[groupId].AddRebarSingle(rSingle, false);
                            oldBarSId.Add(barId);
                        }

                        // Each bar is added to every pattern of the group that does not already
                        // select it, so repeated updates do not add duplicate selections.
                        foreach (IRebarSingleGroupPattern pattern in oldGroupsForSection[groupId].ExistingPartsPattern)
                        {
                            if (!pattern.Rebars.Any(it => it.Id == barId))
                            {
                                pattern.Rebars.Add(new RebarSingleSelection(barId));
                            }
                        }
                    }

                    // clean rebars
                    foreach (var id in oldGroupsForSection[groupId].Rebars.Select(it => it.Id).Except(oldBarSId).ToList())
                    {
                        oldGroupsForSection[groupId].RemoveRebarSingle(id);

                        foreach (IRebarSingleGroupPattern pattern in oldGroupsForSection[groupId].ExistingPartsPattern)
                        {
                            var item = pattern.Rebars.FirstOrDefault(it => it.Id == id);
                            if (item != null)
                            {
                                pattern.Rebars.Remove(item);
                            }
                        }
                    }

                    // The group is recorded as kept so that the group cleanup after the loop
                    // leaves it alone.
                    oldLongGroupId.Add(groupId);
                }
                else
                {
                    CM.Structure.RebarSingleGroup bsg = new CM.Structure.RebarSingleGroup(section);
                    bsg.Name = group.Name;

                    bsg.Id = groupId;
                    bsg.ExistingPartsPattern = new List<IRebarSingleGroupPattern>();
                    // A new group starts with exactly one pattern, which is why the bar selections
                    // below go to index 0.
                    bsg.ExistingPartsPattern.Add(new RebarSingleGroupPattern(true, 0, 1));

                    rdm.AddRebarSingleGroup(groupId, bsg, false);

                    // add new
                    foreach (IReinfBarBase bar in group.Bars)
                    {
                        int barId = GetLongBarId(reinfSection.Id, group.Id, bar.Id);


                        IRebarSingle rSingle = new RebarSingle();
                        rSingle.Id = barId;
                        rSingle.Diameter = bar.Diameter;
                        rSingle.Material = bar.Material as IMatReinforcement;
                        rSingle.Translation = new global::CI.Geometry3D.Vector3D(0, bar.CentrePoint.X, bar.CentrePoint.Y);
                        rSingle.RotationXrad = 0.0;
                        rSingle.RebarShape = sharedShape;
                        rSingle.SetRebarParentElement(designMember);


                        bsg.AddRebarSingle(rSingle, false);

                        // a new group has only one pattern
                        bsg.ExistingPartsPattern[0].Rebars.Add(new RebarSingleSelection(barId));
                    }
                }
            }

            // clean
            foreach (var id in oldGroupsForSection.Select(it => it.Key).Except(oldLongGroupId))
            {
                rdm.RemoveRebarSingleGroup(id);
            }

            // Stirrups

            List<int> oldStirId = new List<int>();

            // Existing stirrup groups of this section, keyed by packed stirrup id, are reused.
            // Unmatched ones are removed at the end.
            var oldStirrupForSection = rdm.RebarStirrupGroupList.Where(it => it.Value.ReinforcedSection == section).ToDictionary(it => it.Key, it => it.Value);

            // curLength holds the running offset along X that staggers consecutive stirrups; cur
            // counts the stirrups already placed.
            double curLength = 0;
            int cur = 0;
            foreach (CI.Services.Concrete.ReinforcedSection.IOneStirrup stirrup in reinfSection.ShearReinf.Stirrups)
            {
                int stirrupId = GetStirrupId(reinfSection.Id, stirrup.Id);

                CM.Structure.IRebarStirrupGroup preStir = null;

                if (oldStirrupForSection.ContainsKey(stirrupId))
                {
                    preStir = oldStirrupForSection[stirrupId];
                }
                else
                {
                    preStir = new CM.Structure.RebarStirrupGroup(new RebarStirrups(), section);
                    rdm.AddRebarStirrupGroup(stirrupId, preStir, false);
                }

                preStir.Name = stirrup.Name;
                preStir.Id = stirrupId;

                // Each stirrup gets its own fresh shape and path, unlike the longitudinal bars.
                // Its hooks therefore start out null in every iteration.
                sharedShape = new RebarShape();
                sharedFullGeometry = new RebarPolyLine3D();

                sharedShape.Id = GetStirrupShapeId(reinfSection.Id, stirrup.Id);

                var stirrupShape = reinfSection.ShearReinf.CreateStirrupShape(reinfSection.ShearReinf.Stirrups.IndexOf(stirrup), true);

                // The bend radius is the mandrel factor times the bar diameter. The lines and arcs
                // below use this value as it stands.
                double backDefLinesDistance = stirrup.DiameterOfMandrel * stirrup.Diameter;

                // Only the first polyline of the converted path is used. It is placed in the plane
                // X = 0, with the 2D X and Y as the 3D Y and Z.
                CI.GiCL2D.Path2D.Polyline stirrupShapeCalc = CI.Geometry2D.ConvertorGeometry2DToPath2D.Convert(stirrupShape, false).Polylines[0];

                sharedFullGeometry.StartPoint = new RebarPoint3D(0, stirrupShapeCalc.Begin.X, stirrupShapeCalc.Begin.Y);
                foreach (CI.GiCL2D.Path2D.Segment segment in stirrupShapeCalc.Segments)
                {
                    if (segment is CI.GiCL2D.Path2D.LineSegment)
                        sharedFullGeometry.Add(new RebarSegment3DLine(new RebarPoint3D(0, segment.End.X, segment.End.Y, backDefLinesDistance)));
                    else if (segment is CI.GiCL2D.Path2D.ArcSegment)
                    {
                        var midlle = (segment as CI.GiCL2D.Path2D.ArcSegment).Middle;
                        sharedFullGeometry.Add(new RebarSegment3DArc3Pts(new RebarPoint3D(0, segment.End.X, segment.End.Y, backDefLinesDistance), new RebarPoint3D(0, midlle.X, midlle.Y)));
                    }
                    else
                        throw new NotImplementedException();
                }

                // Shift the following shape offseted plus previous
                if (cur > 0)
                {
                    // Every stirrup after the first is moved by half its diameter before
                    // placement. Together with the half diameter added after placement,
                    // consecutive stirrups of equal diameter end up one diameter apart.
                    curLength += stirrup.Diameter / 2;
                }

                if (stirrupShape.Segments.Count > 0)
                {
                    // A zero bend radius is replaced by 2.5·d for d ≤ 0.016 or by 4·d otherwise.
                    // This happens after the path was built, so it affects only the hooks. For d =
                    // 0.012, the radius is 0.03 and hookLen = 0.06 + 0.03·π/2 ≈ 0.107.
                    backDefLinesDistance = (backDefLinesDistance.IsZero() ? (stirrup.Diameter.IsLesserOrEqual(0.016) ? 2.5 : 4) * stirrup.Diameter : backDefLinesDistance);
                    double hookLen = (5 * stirrup.Diameter + backDefLinesDistance * Math.PI / 2.0);

                    Point startPoint = (Point)stirrupShape.StartPoint;
                    // The start tangent is reversed so that the start hook points back out of the
                    // shape.
                    var tanVector = stirrupShape.Segments[0].GetTangentOnSegment(ref startPoint) * -1.0;
                    sharedShape.StartHook = new RebarHookBend(new Vector3D(0, tanVector.Y, tanVector.X), 0, 0, hookLen, 90, backDefLinesDistance);


                    Point endPoint;
                    // The tangent at parameter 1 of the last segment is measured from the end of
                    // the segment before it, or from the shape start when there is only one
                    // segment.
                    if (stirrupShape.Segments.Count > 1)
                        endPoint = (Point)stirrupShape.Segments[stirrupShape.Segments.Count - 2].EndPoint;
                    else
                        endPoint = startPoint;

                    tanVector = stirrupShape.Segments[stirrupShape.Segments.Count - 1].GetTangentOnSegment(ref endPoint, 1);


                    sharedShape.EndHook = new RebarHookBend(new Vector3D(0, tanVector.Y, tanVector.X), 0, 0, hookLen, 90, backDefLinesDistance);
                }


                bool hasHook = false;
                // Since the shape is fresh in each iteration, hasHook is true exactly when the
                // stirrup shape has segments.
                if (sharedShape.StartHook != null || sharedShape.EndHook != null)
                {
                    hasHook = true;
                }

                // The stirrup's vertices are offset along X, starting at curLength and taking
                // hooks into account. curLength is passed by reference, so the call can advance
                // it.
                IRebarPolyLine3D fullGeoOutputStir = sharedFullGeometry.OffsideExistingVerticesRebarStirrup(hasHook, stirrup.Diameter, new Vector3D(1, 0, 0), ref curLength);
                curLength += stirrup.Diameter / 2;

                sharedShape.SourceGeometry = fullGeoOutputStir;

                IRebarStirrups rs3D = preStir.RebarStirrups;
                rs3D.Diameter = stirrup.Diameter;
                rs3D.Material = stirrup.Material;
                rs3D.RebarShape = sharedShape;
                rs3D.SetRebarParentElement(designMember);

                var pattern = new RebarStirrupPattern();
                pattern.Translation = new Vector3D(0, 0, 0);
                // Stirrups repeat at BaseDistance from half a spacing to the beam length minus
                // half a spacing, in absolute positions. For a length of 6 and a spacing of 0.2,
                // they run from 0.1 to 5.9.
                pattern.Distance = stirrup.BaseDistance;
                pattern.StartPosition = stirrup.BaseDistance / 2.0;
                pattern.EndPosition = beamLength - stirrup.BaseDistance / 2.0;

                pattern.Relative = false;
                pattern.AddFirstStirrup = true;

                // Old patterns are cleared, so each stirrup group is left with only this one
                // pattern.
                rs3D.Patterns.Clear();
                rs3D.Patterns.Add(pattern);

                cur++;

                oldStirId.Add(stirrupId);
            }

            // clean
            foreach(var id in oldStirrupForSection.Where(it => it.Value.ReinforcedSection == section).Select(it => it.Key).Except(oldStirId))
            {
                rdm.RemoveRebarStirrupGroup(id);
            }
        }
        #endregion
        #region connection

        /// <summary>
        /// Corrects the bolt grids.
        /// </summary>
        /// <param name="model">The model.</param>
        public static void CorrectBoltGrids(IConnectionModel model)
        {
            // Every connected part of every connector grid whose plate is a PlateWrapper gets the
            // wrapped plate instead. All other plates stay as they are.
            foreach (var bg in model.ConnectorGrids.Values)
            {
                var loadParts = bg.ConnectedParts;
                foreach (var part in loadParts)
                {
                    PlateWrapper object1 = part.Plate as PlateWrapper;
                    if (object1 != null)
                    {
                        part.Plate = object1.GetWrappedPlate();
                    }
                }

            }
        }
        #endregion
    }
}

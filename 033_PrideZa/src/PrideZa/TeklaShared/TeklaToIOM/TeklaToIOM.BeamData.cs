/*
 * Turns each secondary beam of a connection descriptor into OpenModel entities: a cross-section, a
 * 1D member with one element, a line segment and a polyline that holds it, and a BeamData record.
 * Geometry comes from the Tekla beam's center line, mapped into model points, with the local axes
 * copied from the part's coordinate system. The part's Tolerance field is overwritten here and
 * then reused as the BeamData length. Every BeamData is attached to the last ConnectionData in the
 * model, and one is created if the model has none.
 */
using Holders;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Model;
using PrideZa.TeklaShared.Descriptors;
using System;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Processes the descriptor's SecondaryParts in list order, adding each beam's entities to
        /// the model and mutating each BeamConnectionData's Tolerance as it goes.
        /// </summary>
        private void CollectBeamData(OpenModel osm, ConnectionDescriptor description)
        {
            // The enumerator is disposed in the finally block, so it is released even if building
            // one beam throws partway through.
            List<BeamConnectionData>.Enumerator enumerator = description.SecondaryParts.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    BeamConnectionData secPart = enumerator.Current;
                    Beam beam = secPart.Beam;
                    CrossSection crossSection = CreateCrossSection(osm, beam);
                    Member1D member1D = new Member1D();
                    member1D.Id = beam.Identifier.ID;
                    Member1D member = member1D;
                    // Member, polyline, segment and element all share the Tekla identifier; this
                    // prefixed string only feeds the element name below.
                    string id2 = ResourceStringProvider.GetString(5732) + member.Id;
                    PolyLine3D axis = new PolyLine3D();
                    axis.Id = member.Id;
                    PolyLine3D polyGeometry = axis;
                    LineSegment3D skeleton = new LineSegment3D();
                    skeleton.Id = member.Id;
                    LineSegment3D skeletonGeometry = skeleton;
                    Element1D element1D = new Element1D();
                    element1D.Id = member.Id;
                    Element1D element2 = element1D;
                    element2.Name = ResourceStringProvider.GetString(5747) + id2;
                    element2.Segment = new ReferenceElement(skeletonGeometry);
                    Element1D element = element2;
                    // Both geometries go into the model before their points are set, and they are
                    // filled in later through the same references.
                    osm.PolyLine3D.Add(polyGeometry);
                    osm.LineSegment3D.Add(skeletonGeometry);
                    Point left = beam.StartPoint;
                    Point right = beam.EndPoint;
                    // Length from the start point to the end point, rounded and then scaled by
                    // 0.001; it is the baseline for the center-line comparison below.
                    secPart.Tolerance = 0.001 * MathUtils.Round(MathUtils.Distance(right, left));
                    // From here on, left and right are the first and last points of the center
                    // line rather than the start and end points.
                    ArrayList arrayList = beam.GetCenterLine(true);
                    left = (arrayList[0] as Point);
                    right = (arrayList[arrayList.Count - 1] as Point);
                    // The extended length applies only when the straight length is longer than the
                    // center-line length and the beam has this exact name. For example, if the
                    // rounded lengths are 1000 and 900, Tolerance goes from 1.0 to 1.5, the
                    // element length is 0.6 and the offset is 0.3.
                    if (secPart.Tolerance > 0.001 * MathUtils.Round(MathUtils.Distance(right, left)) && beam.Name == ResourceStringProvider.GetString(5750))
                    {
                        secPart.Tolerance *= 1.5;
                        double z;
                        element.SetLength(z = secPart.Tolerance - 0.001 * MathUtils.Round(MathUtils.Distance(right, left)));
                        element.SetOffset(z / 2.0);
                    }
                    else
                    {
                        // Otherwise the stored value becomes the scaled center-line length.
                        secPart.Tolerance = 0.001 * MathUtils.Round(MathUtils.Distance(right, left));
                    }
                    // The segment ends are the mapped center-line points.
                    Point3D primaryP1 = MapPoint(left, osm);
                    Point3D primaryP2 = MapPoint(right, osm);
                    skeletonGeometry.StartPoint = new ReferenceElement(primaryP1);
                    skeletonGeometry.EndPoint = new ReferenceElement(primaryP2);
                    // The axis directions are copied component by component into the segment's
                    // local coordinate system.
                    CI.Geometry3D.Matrix44 matrix = secPart.CoordinateSystem;
                    LineSegment3D segment = skeletonGeometry;
                    CoordSystemByVector coordSystem = new CoordSystemByVector();
                    Vector3D vecX = new Vector3D();
                    CI.Geometry3D.Vector3D v = matrix.AxisX;
                    vecX.X = v.DirectionX;
                    vecX.Y = v.DirectionY;
                    vecX.Z = v.DirectionZ;
                    coordSystem.VecX = vecX;
                    Vector3D vecY = new Vector3D();
                    v = matrix.AxisY;
                    vecY.X = v.DirectionX;
                    vecY.Y = v.DirectionY;
                    vecY.Z = v.DirectionZ;
                    coordSystem.VecY = vecY;
                    Vector3D vecZ = new Vector3D();
                    v = matrix.AxisZ;
                    vecZ.X = v.DirectionX;
                    vecZ.Y = v.DirectionY;
                    vecZ.Z = v.DirectionZ;
                    coordSystem.VecZ = vecZ;
                    segment.LocalCoordinateSystem = coordSystem;
                    polyGeometry.Segments.Add(new ReferenceElement(skeletonGeometry));
                    element.RotationRx = secPart.Rotation;
                    element.CrossSectionBegin = new ReferenceElement(crossSection);
                    element.CrossSectionEnd = new ReferenceElement(crossSection);
                    osm.Element1D.Add(element);
                    member.Elements1D.Add(new ReferenceElement(element));
                    osm.Member1D.Add(member);
                    // Only a parametric cross-section of the RolledAngle type marks the beam as
                    // cut at its start.
                    bool flag = false;
                    CrossSectionParameter parameter = crossSection as CrossSectionParameter;
                    if (parameter != null && parameter.CrossSectionType == CrossSectionType.RolledAngle)
                    {
                        flag = true;
                    }
                    // The record links back to the member and carries the length chosen above,
                    // whichever branch ran.
                    BeamData beamData = new BeamData();
                    beamData.Id = member.Id;
                    beamData.OriginalModelId = beam.Identifier.ID.ToString();
                    beamData.IsAdded = true;
                    beamData.AddedMember = new ReferenceElement(member);
                    beamData.SetIsTapered(IsBeamTapered: false);
                    beamData.SetTaperedEnd(IsTaperedEnd: true);
                    beamData.SetFreeContour(secPart.FreeContour);
                    beamData.SetIsCutStart(flag);
                    beamData.SetLength(secPart.Tolerance);
                    BeamData beamData2 = beamData;
                    // This guarantees that a connection exists before AddMember runs and before a
                    // beam is appended below.
                    if (osm.Connections.Count == 0)
                    {
                        osm.Connections.Add(new ConnectionData());
                    }
                    // AddMember receives the record before it is appended to the connection's
                    // Beams list.
                    AddMember(beamData2, secPart, description);

                    // Beams always go to the last connection, and its list is created on first use
                    // when it is null.
                    List<BeamData> list = osm.Connections[osm.Connections.Count - 1].Beams;
                    if (list is null)
                    {
                        List<BeamData> item2;
                        osm.Connections[osm.Connections.Count - 1].Beams = item2 = new List<BeamData>();
                        list = item2;
                    }
                    list.Add(beamData2);
                }
            }
            finally
            {
                ((IDisposable)enumerator).Dispose();
            }
        }
    }
}

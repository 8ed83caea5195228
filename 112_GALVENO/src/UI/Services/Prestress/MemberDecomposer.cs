using CI.Geometry2D;
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
namespace GALVENO.UI.Services.Prestress
{
    class MemberDecomposer
    {
        public MemberDecomposer()
        {
        }
        /// <summary>
        /// Builds presentation data for one member: each element's start position along the member,
        /// its length, its eccentricities for the chosen projection and, optionally, sorted
        /// cross-section edge coordinates. ElementData and the polyline segments are indexed by the
        /// same i as Elements1D, so all three must have matching counts.
        /// </summary>
        public static Member1DPresentationData GetElements(GALVENO.StructModel.Structure.IMember1D member, Projection2D projection, CI.DataModel.IContainerStorage containerStorage, bool includeEdges, double rotation)
        {
            Member1DPresentationData memberPresentationData = new Member1DPresentationData(member);
            IPolyLine3D polyline = member.Geometry;
            // Running position along the member; each element starts where the previous one ended.
            // For example, segment lengths 2.0 and 3.5 give start points 0.0 and 2.0.
            double startPoint = 0.0;
            for (int i = 0; i < member.Elements1D.Count; i++)
            {
                GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSectionStart = member.Elements1D[i].CrossSectionBegin;
                GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSectionEnd = member.Elements1D[i].CrossSectionEnd;

                
                // ZY uses the Z eccentricities and XY uses the Y ones. Any other projection leaves
                // the existing eccentricity values untouched.
                if (projection == Projection2D.ZY)
                {
                    memberPresentationData.ElementData[i].ExcentricityStart = member.Elements1D[i].EccentricityBeginZ;
                    memberPresentationData.ElementData[i].ExcentricityEnd = member.Elements1D[i].EccentricityEndZ;
                }
                else if (projection == Projection2D.XY)
                {
                    memberPresentationData.ElementData[i].ExcentricityStart = member.Elements1D[i].EccentricityBeginY;
                    memberPresentationData.ElementData[i].ExcentricityEnd = member.Elements1D[i].EccentricityEndY;
                }

                memberPresentationData.ElementData[i].StartPoint = startPoint;
                memberPresentationData.ElementData[i].Length = polyline[i].GetLength();
                startPoint += memberPresentationData.ElementData[i].Length;

                // Cleared even when edges are not requested, so edges from an earlier call never
                // remain.
                memberPresentationData.ElementData[i].Edges.Clear();

                Matrix transformMatrix = Matrix.Identity;
                // Matrix.Rotate expects degrees, and rotation is given in radians; for example,
                // pi/2 becomes 90.
                transformMatrix.Rotate(rotation * 180.0 / Math.PI);
                // Edges come only from the start cross-section. A null start section yields an
                // empty edge list.
                if (includeEdges && crossSectionStart!=null)
                {
                    IList<double> edges = new List<double>();

                    foreach (GALVENO.StructModel.Libraries.CrossSection.ICssComponent component in crossSectionStart.Components.Items)
                    {
                        var startPoint1 = transformMatrix.Transform(component.Geometry.Outline.StartPoint);

                        if (projection == Projection2D.ZY)
                            edges.Add(startPoint1.Y);
                        else if (projection == Projection2D.XY)
                            edges.Add(startPoint1.X);
                        System.Windows.Point prevPoint = component.Geometry.Outline.StartPoint;
                        foreach (ISegment2D segment in component.Geometry.Outline.Segments)
                        {
                            var endPoint = transformMatrix.Transform(segment.EndPoint);
                            if (projection == Projection2D.ZY)
                                edges.Add(endPoint.Y);
                            else if (projection == Projection2D.XY)
                                edges.Add(endPoint.X);

                            // An arc can reach beyond both of its end points, so the bounding box
                            // extremes of the arc, rotated as the other edges are, are added as
                            // candidate edges.
                            if (segment is CircularArcSegment2D || segment is ParabolicArcSegment2D)
                            {
                                PolyLine2D arc = PolyLine2DTransform.Transform(new PolyLine2D { StartPoint = prevPoint, Segments = { segment } }, ref transformMatrix);
                                System.Windows.Rect bounds = arc.Segments[0].GetBounds(arc.StartPoint);
                                if (projection == Projection2D.ZY)
                                {
                                    edges.Add(bounds.Bottom);
                                    edges.Add(bounds.Top);
                                }
                                else if (projection == Projection2D.XY)
                                {
                                    edges.Add(bounds.Left);
                                    edges.Add(bounds.Right);
                                }
                            }
                            // GetBounds needs the segment's start point, which is the previous
                            // segment's end.
                            prevPoint = segment.EndPoint;
                        }
                    }
                    // Coordinates within 1e-4 of each other count as one edge. The result is
                    // sorted ascending.
                    DoubleEqualityComparer comparer = new DoubleEqualityComparer { Tolerance = 1e-4 };
                    foreach (double item in edges.Distinct(comparer).OrderBy(p => p).ToList())
                    {
                        memberPresentationData.ElementData[i].Edges.Add(item);
                    }
                }
            }
            return memberPresentationData;
        }
    }
}

/*
 * Geometry helpers for 2D design members: merging edges shared by two polylines, turning a
 * relative input point into absolute coordinates, grouping model groups under common reference
 * lines, choosing a concrete stress-strain diagram, and estimating a mesh size. The mesh-size path
 * runs GetApproximateMeshSize → GetMinDistance → UpdateMinDistance → TryGetDistanceToSegment →
 * IsRayInsideRegion, with the point-in-region test PR passed down so every distance check probes
 * the same region.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        /// <summary>
        /// 두 polyLine이 공유하는 edge들의 집합을 구한다.
        /// </summary>
        public static IList<IPolyLine2D> GetCommonEdges(IPolyLine2D line1, IPolyLine2D line2, double tolerance)
        {
            // The tolerance argument is not used; both directions use a fixed 1e-06. A null from
            // this first call returns null without trying the reverse split.
            var commonEdges = line1.GetSharedEdges(line2, 1e-06);
            if (commonEdges == null)
                return null;
            var temp = line2.GetSharedEdges(line1, 1e-06); // line1을 line2로 나눈거랑 line2을 line1로 나눈게 다를 수도 있음. 
            if(temp != null)
            {
                if (temp.Count() > 0)
                {
                    foreach (var item in temp)
                    {
                        // An edge from the reverse split is appended only when no edge already in
                        // the list matches it at its first point or at its last point within
                        // Global.EPS. The list returned by the first call is changed in place and
                        // returned.
                        if (commonEdges.Any(i => item.IsEquals(i.FirstPoint(), Global.EPS)) == false && commonEdges.Any(i => item.IsEquals(i.LastPoint(), Global.EPS)) == false)
                        {
                            commonEdges.Add(item);
                        }
                    }
                }
            }
        
            return commonEdges;
        }

        public static System.Windows.Point GetPoint(IDRModel2D model, IRelativeInputPointParam pointData)
        {
            if (pointData == null)
                return new System.Windows.Point(0, 0);

            Matrix matrix = new Matrix();
            var line = DrawingHelper.GetMoveMemberEdgeByInputPoint(model, pointData.IntersectLineNo, pointData.IntersectLineInputPointType, null, out matrix);
            // If no member edge is found, the base point is the origin, but the offset below is
            // still applied with whatever matrix the out parameter returned.
            var tmp = (line != null) ? DrawingHelper.ConvertPointToAbsPoint(line.GetMidPoint(), pointData.IntersectLineRelativeCoord, matrix) : new System.Windows.Point(0, 0);

            // With M11 and M22 zeroed, Transform maps (x, y) to (y·M21 + OffsetX, x·M12 +
            // OffsetY). For a quarter-turn matrix with M12 = 1, M21 = −1 and no offset, (DistX,
            // DistY) = (3, 4) becomes (−4, 3).
            matrix.M11 = 0;
            matrix.M22 = 0;
            var line2 = matrix.Transform(new System.Windows.Point(pointData.DistX, pointData.DistY));
            return new System.Windows.Point(tmp.X + line2.X, tmp.Y + line2.Y);
        }

        /// <summary>
        /// 부재들을 레이어별로 분류 한다.
        /// </summary>
        public static Dictionary<CommonRefLineData, List<Model2DGroup>> GetSortedMembers(IDRModel2D model)
        {
            var commonRefLines = Member1DCommonRefLines.GetCommonRefLines(model, null);

            if (commonRefLines == null)
                return null;

            var dicCommonRefLinesAndLayer = new Dictionary<CommonRefLineData, List<Model2DGroup>>();

            foreach (var item in commonRefLines.Lines)
            {
                var lineNumbers = item.LineNumbers;
                var group = new List<Model2DGroup>();

                for (int i = 0; i < lineNumbers.Count; i++)
                {
                    var num = lineNumbers[i];
                    // Each line number picks the first group that owns a model with that name, so
                    // two numbers in one group add that group twice. Numbers with no match are
                    // skipped.
                    var targetGroup = model.Model2DGroups.FirstOrDefault(g => g.Model2Ds.Any(m => m.Name == num.ToString()));
                    if (targetGroup != null)
                        group.Add(targetGroup);
                }

                // Dictionary.Add throws if the same CommonRefLineData key appears twice in
                // commonRefLines.Lines.
                dicCommonRefLinesAndLayer.Add(item, group);
            }

            return dicCommonRefLinesAndLayer;
        }

        /// <summary>
        /// Concrete 물질 <see cref="DRMaterial"/>로부터 <see cref="ConcDiagramType"/>를 반환한다.
        /// </summary>
        /// <param name="material">Concrete 물질</param>
        /// <returns>Concrete 응력-변형 곡선 타입</returns>
        /// <exception cref="MaterialException">잘못된 타입의 물질</exception>
        private static ConcDiagramType GetConcDiagramType(DRMaterial material)
        {
            // EC2 is tested before ACI, so a material matching both gets the EC2 diagram.
            if (material is DRMaterialConcreteEc2)
                return ConvertConcreteTypeFrom(material as DRMaterialConcreteEc2);
            if (material is DRMaterialConcreteACI)
                return ConcDiagramType.ModifiedHognestad;

            throw new MaterialException("correct type of material(DRMaterialConcreteAC2 or DRMaterialConcreteACI) is expected.");
        }

        #region 메싱 tmpSize 설정 모듈

        public static double GetApproximateMeshSize(IDRModel2D model2D)
        {
            var regions = new List<IRegion2D>();
            Rect rect = new Rect();
            bool isFirst = true;

            // The first wall sets the rectangle and later walls are unioned into it. This gives
            // one bounding box around all wall outlines.
            foreach (Wall2D wall in model2D.Model2Ds.OfType<Wall2D>())
            {
                regions.Add(wall.Region);
                if (isFirst)
                    rect = wall.Region.ROuter.BoundingBox().ConvertRect();
                else
                    rect.Union(wall.Region.ROuter.BoundingBox().ConvertRect());

                isFirst = false;
            }

            IRegion2D region = ClipperOpWrapper.RegionUnion(regions, false);

            List<List<IdaComPoint2D>> cumulativePoints = new List<List<IdaComPoint2D>>();

            double outBBoxMinSide = Math.Min(rect.Width, rect.Height);

            double outSizeRatio = 0.01;

            // The shorter side of the combined box is split by the wall count, with 0.01 as the
            // lower bound. For example, a 10 × 4 box with 2 walls gives 4 / 2 = 2.
            double meshsize = outBBoxMinSide / model2D.Model2Ds.GetWall2Ds().Count();

            meshsize = Math.Max(meshsize, outSizeRatio);
            
            // cumulativePoints is still empty here, so GetMinDistance measures against
            // region.ROuter rather than a convex hull. If the smallest distance found is 6, then 2
            // × 4 = 8 is not below 6, and the result is 6 / 4 = 1.5.
            meshsize = GetMinDistance(region, meshsize, cumulativePoints);

            return meshsize;
        }

        public static double GetMinDistance(IRegion2D region, double tmpSize, List<List<IdaComPoint2D>> cumulativePoints)
        {
            double minValue = double.MaxValue;

            PointInsideRegion2D PR = region.PointInsideRegion();

            // Each vertex is measured against the outer boundary and against every other line from
            // GetLinesL. Only perpendicular drops that land on a segment and pass the ray probe
            // count.
            foreach (var line in region.ROuter.GetLinesL())  // 경계 다른 폴리라인에 대하여 모든 노드에 대하여 가장 가까운 선분 거리를 측정한다. 
            {
                for (int index = 0; index < line.GetPoints().Count(); index++)
                {
                    var comPoint = line.GetPoints().ElementAt(index);

                    minValue = UpdateMinDistance(region.ROuter, comPoint, minValue, PR);
                    minValue = GetPolyLineMinDistance(region.ROuter, comPoint.GetPoint(), minValue);

                    foreach (var innerLine in region.ROuter.GetLinesL())
                    {
                        if (innerLine!= line)
                        {
                            minValue = UpdateMinDistance(innerLine, comPoint, minValue, PR);
                            minValue = GetPolyLineMinDistance(innerLine, comPoint.GetPoint(), minValue);
                        }
                     }
                }
            }

            IPolyLine2D drawingRegion;

            if (cumulativePoints.Count() > 0)
            {
                // When points are supplied, the distinct points from GetCumulativePoints form a
                // convex hull. PR is rebuilt so the final pass probes the hull instead of the
                // region.
                drawingRegion = GetCumulativePoints(region.ROuter, cumulativePoints).Distinct().ToList().GetConvexHull();
                PR = drawingRegion.PointInsideRegion();
            }
            else
            {
                drawingRegion = region.ROuter;
            }

            for (int index = 0; index < drawingRegion.GetPoints().Count(); index++)
            {
                CI.Geometry2D.IdaComPoint2D comPoint = drawingRegion.GetPoints().ElementAt(index);
                minValue = UpdateMinDistance(drawingRegion, comPoint, minValue, PR);
            }

            // The candidate size is kept only if four of it fit strictly inside the smallest
            // distance; otherwise a quarter of that distance is used. If no distance was found,
            // minValue stays at double.MaxValue and tmpSize is returned.
            if (tmpSize * 4 < minValue)
            {
                return tmpSize;
            }
            else
            {
                return minValue / 4;
            }
        }

        private static double UpdateMinDistance(IPolyLine2D line, IdaComPoint2D aPoint, double disitance, PointInsideRegion2D porper)
        {
            double minDistance = disitance;
            for (int index = 0; index < line.GetPoints().Count(); index++)
            {
                IdaComPoint2D startPoint;
                IdaComPoint2D endPoint;
                // At index 0 the start and end both come from the head of the point list. Later
                // indices pair each point with the one before it.
                if (index == 0)
                {
                    startPoint = line.FirstPoint();
                    endPoint = line.GetPoints().ElementAt(index);
                }
                else
                {
                    startPoint = line.GetPoints().ElementAt(index - 1);
                    endPoint = line.GetPoints().ElementAt(index);
                }

                // Segments that have aPoint as an endpoint are skipped, so a vertex never measures
                // zero against its own edges.
                if (!aPoint.IsEquals(startPoint))
                {
                    if (!aPoint.IsEquals(endPoint))
                    {
                        if (TryGetDistanceToSegment(startPoint.GetPoint(), endPoint.GetPoint(), aPoint.GetPoint(), porper, out var i))
                        {
                            minDistance = Math.Min(i, minDistance);
                        }
                    }
                }
            }
            return minDistance;
        }

        private static bool TryGetDistanceToSegment(Point p1, Point p2, Point aPoint, PointInsideRegion2D porper, out double distance)
        {
            // 1. p1 -> p2방향으로 v벡터를 만든다. 
            Vector v = new Vector(p2.X - p1.X, p2.Y - p1.Y);
            // 2. v에 수직인 단위벡터 nv를 만든다.
            Vector nv = MathHelper.GetPerpendicular(v);
            nv.Normalize();
            // The distance is taken to the infinite line through p1 along v. The on-segment test
            // below then limits it to the actual segment.
            distance = MathHelper.GetDistancePointToLine(p1, v, aPoint);
            // 3. aPoint에서 수직 방향으로 선분 위의 점을 구한다.
            Vector v3 = distance * nv;
            Point p4 = v3 + aPoint;

            // If the foot lies on the segment but the ray probe fails, control still falls through
            // to the opposite side. The out distance is set even when false is returned.
            if (MathHelper.IsPointOnSegment(p1, p2, p4, 1e-05))
            {
                if (IsRayInsideRegion(v3, p4, porper))
                {
                    return true;
                }
            }

            // 4. 반대 방향으로 다시 확인한다.
            v3.Negate();
            p4 = v3 + aPoint;

            if (MathHelper.IsPointOnSegment(p1, p2, p4, 1e-05))
            {
                return IsRayInsideRegion(v3, p4, porper);
            }

            return false;
        }

        private static bool IsRayInsideRegion(Vector direction, Point startPoint, PointInsideRegion2D porper)
        {
            // Vector is a value type, so normalizing here does not change the caller's v3.
            direction.Normalize();
            direction = direction * 1000;
            Point rayPoint = direction + startPoint;

            Vector nv = MathHelper.GetPerpendicular(direction);
            nv.Normalize();
            // Both probes sit 1000 units from the foot point. For a start of (0, 0) and direction
            // (0, 5), rayPoint is (0, 1000), farPoint is (0, 2000), and sidePoint lies 1000 to one
            // side of rayPoint.
            nv = nv * 1000;
            Point sidePoint = nv + rayPoint;
            Point farPoint = direction + rayPoint;

            // The result is true as soon as either probe falls outside the region according to
            // porper with tolerance 1e-12. It is false only when both probes are inside.
            if (!porper(sidePoint, 1e-12) || !porper(farPoint, 1e-12))
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}

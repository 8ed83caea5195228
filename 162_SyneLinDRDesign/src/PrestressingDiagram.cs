/*
 * Holds a stress–strain polygon, with strain as X and stress as Y, and the index of a chosen yield
 * point, and it answers lookups along that polygon. The factory matches the yield point by stress
 * alone. When nothing matches, the YieldPointTension getter falls back to IndexPoints, which finds
 * the point geometrically and may insert a new vertex into the polygon, so indices read before
 * that first access can shift. GetStrainValue and GetStressValue interpolate linearly on the first
 * segment that brackets the input.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math;
using System;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesign
{
    public class PrestressingDiagram
    {
        /// <summary>
        /// A negative index means the yield point is not known yet; YieldPointTension resolves it
        /// on first access.
        /// </summary>
        public PrestressingDiagram(IPolygon2D diagram, int yieldPointTensionInx)
        {
            _diagram = new Polygon2D(diagram);
            _yieldPointTensionInx = yieldPointTensionInx;
        }

        public static PrestressingDiagram CreatePrestressingDiagram(IPolygon2D diagram, Point yieldPointTension)
        {
            int inxYieldPointTension = -1;

            // This is the stress tolerance handed to IsEqual; only Y is compared, so the X of
            // yieldPointTension is ignored.
            const double compactFactor = 0.1;
            for (int i = 0; i < diagram.Count; i++)
            {
                // Once a match is found the remaining vertices are skipped, so the first vertex
                // with a matching stress wins; with no match the index stays -1.
                if (inxYieldPointTension >= 0)
                    continue;

                double stress = yieldPointTension.Y;
                Point point = diagram[i];
                if (stress.IsEqual(point.Y, compactFactor))
                    inxYieldPointTension = i;
            }

            return new PrestressingDiagram(diagram, inxYieldPointTension);
        }

        readonly IPolygon2D _diagram;
        public IPolygon2D Diagram
        {
            get { return _diagram; }
        }

        /// <summary>
        /// Not readonly, because the YieldPointTension getter fills it in on first use.
        /// </summary>
        int _yieldPointTensionInx;
        public int YieldPointTensionInx
        {
            get
            {
                return _yieldPointTensionInx;
            }
        }

        public Point YieldPointTension
        {
            get
            {
                // Only the first result of IndexPoints is kept, and the call can insert a vertex
                // into _diagram, which changes Count and later indices.
                if (_yieldPointTensionInx < 0)
                {
                    int pointMaxTensionInx;
                    IndexPoints(out _yieldPointTensionInx, out pointMaxTensionInx);
                }
                return _diagram[_yieldPointTensionInx];
            }
        }

        public Point MaxPointTension
        {
            get
            {
                // An empty diagram yields the point (0,0) instead of throwing.
                if (_diagram == null || _diagram.Count == 0)
                    return new Point();

                // The last vertex is taken as the tension end; no search by value is made.
                return _diagram.Last();
            }
        }

        public Point MinPointCompression
        {
            get
            {
                if (_diagram == null || _diagram.Count == 0)
                    return new Point();

                return _diagram[0];
            }
        }

        public double GetStrainValue(double stress)
        {
            if (_diagram == null || _diagram.Count == 0)
                return double.NaN;

            Rect bounds = _diagram.Bounds;
            // Any point on the horizontal line Y = stress serves here; the (1,0) direction passed
            // below defines the line.
            Point pointSearch = new Point(bounds.Right * 2.0, stress);

            Point pointFirst = _diagram[0];

            for (int i = 1; i < _diagram.Count; i++)
            {
                Point pointSecond = _diagram[i];

                // A segment qualifies only when the stress lies between its start and end Y with
                // the start lower, so segments with falling stress are skipped. For example, on
                // the segment from (0,0) to (0.01,1000), a stress of 500 intersects at X = 0.005.
                if (pointSearch.Y.IsGreaterOrEqual(pointFirst.Y, 1e-10))
                {
                    if (pointSearch.Y.IsLesserOrEqual(pointSecond.Y, 1e-10))
                    {
                        Point resultPoint = NurbsUtils.IntersectLines(pointSearch, new Vector(1.0, 0.0), pointFirst, pointSecond - pointFirst);
                        return resultPoint.X;
                    }
                }

                pointFirst = pointSecond;
            }
            // NaN is returned when no rising segment brackets the stress, for example a stress
            // above every vertex.
            return double.NaN;
        }

        public double GetStressValue(double strain)
        {
            if (_diagram == null || _diagram.Count == 0)
                return double.NaN;

            Rect bounds = _diagram.Bounds;
            // This mirrors GetStrainValue: a vertical line at X = strain is intersected with the
            // first segment whose X rises across it.
            Point pointSearch = new Point(strain, bounds.Top);

            Point pointFirst = _diagram[0];

            for (int i = 1; i < _diagram.Count; i++)
            {
                Point pointSecond = _diagram[i];

                if (pointSearch.X.IsGreaterOrEqual(pointFirst.X, 1e-10))
                {
                    if (pointSearch.X.IsLesserOrEqual(pointSecond.X, 1e-10))
                    {
                        Point resultPoint = NurbsUtils.IntersectLines(pointSearch, new Vector(0.0, 1.0), pointFirst, pointSecond - pointFirst);
                        return resultPoint.Y;
                    }
                }

                pointFirst = pointSecond;
            }
            return double.NaN;
        }


        /// <summary>
        /// On each side of the vertex at the origin, finds a yield index. inx is on the side after
        /// the origin and is the largest Y or the offset-line crossing; inx1 is on the side before
        /// it and is the smallest Y or the crossing. A forward insertion lands after the origin, so
        /// inxNF stays valid for the backward pass.
        /// </summary>
        private void IndexPoints(out int inx, out int inx1)
        {
            inx = -1;
            inx1 = -1;
            double maxRelativeStrain = 0.0;
            double maxRelativeCompression = 0.0;

            if (_diagram == null || _diagram.Count == 0)
                return;

            Rect bounds = _diagram.Bounds;
            // The diagram is split at the vertex lying at the origin within 1e-7 in both
            // coordinates.
            Point pointFirst = _diagram.FirstOrDefault(c => Math.Abs(c.X) < 1e-07 && Math.Abs(c.Y) < 1e-07);
            int inxNF = _diagram.IndexOf(pointFirst);

            if (inxNF < _diagram.Count - 1)
            {
                Point point = _diagram[inxNF + 1];
                Vector vec = point - pointFirst;
                // A vertical first segment gives no usable slope for the offset line, so it is
                // rejected with the text from item 58.
                if (Math.Abs(vec.X) < 1e-09)
                    throw new Exception(CI.Geometry3D.TecnomImport.TextProvider.GetItems(58));


                maxRelativeCompression = point.Y;
                inx = inxNF + 1;
                vec.Normalize();

                // The search line runs parallel to the first segment out of the origin, shifted to
                // strain 0.002, with length twice Rect.Bottom, the largest Y.
                Point pointFrom = new Point(0.002, 0.0);
                Vector vecNormalized = vec * bounds.Bottom * 2;

                for (int i = inxNF + 2; i < _diagram.Count; i++)
                {
                    Point point1 = _diagram[i - 1];
                    Point point2 = _diagram[i];
                    Vector vec1 = point2 - point1;
                    // Until a crossing is found, inx follows the largest Y seen, and that is the
                    // result if no crossing occurs.
                    if (point2.Y > maxRelativeCompression)
                    {
                        maxRelativeCompression = point2.Y;
                        inx = i;
                    }
                    if (point1.Y > maxRelativeCompression)
                    {
                        maxRelativeCompression = point1.Y;
                        inx = i - 1;
                    }

                    Point pointIntersect = new Point();
                    if (NurbsUtils.IntersectGeom2D(pointFrom, vecNormalized, point1, vec1, ref pointIntersect, 1e-12) == IntersectionInfo.Intersection)
                    {
                        Vector vcToPoint = pointIntersect - point1;
                        // A crossing within 5% of the segment length from a vertex snaps to that
                        // vertex. On a segment of length 10, a crossing 0.4 from point1 returns i
                        // - 1 without inserting.
                        if (vcToPoint.Length <= vec1.Length * 0.05)
                        {
                            inx = i - 1;
                            break;
                        }

                        vcToPoint = point2 - pointIntersect;
                        if (vcToPoint.Length <= vec1.Length * 0.05)
                        {
                            inx = i;
                            break;
                        }

                        // Otherwise the crossing becomes a new vertex between point1 and point2,
                        // and the diagram grows by one.
                        _diagram.Insert(i, pointIntersect);
                        inx = i;
                        break;
                    }
                }
            }

            if (inxNF > 0)
            {
                Point point = _diagram[inxNF - 1];
                Vector vec = point - pointFirst;
                if (Math.Abs(vec.X) < 1e-09)
                    throw new Exception(CI.Geometry3D.TecnomImport.TextProvider.GetItems(58));

                maxRelativeStrain = point.Y;
                inx1 = inxNF - 1;
                vec.Normalize();


                // The same construction is used on the side before the origin, shifted to strain
                // -0.002, with the direction scaled by -2 times Rect.Top, the smallest Y.
                Point pointFrom = new Point(-0.002, 0.0);
                Vector vecReverse = vec * -bounds.Top * 2;


                for (int i = inxNF - 2; i >= 0; i--)
                {
                    Point point1 = _diagram[i + 1];
                    Point point2 = _diagram[i];
                    Vector vec1 = point2 - point1;
                    // Here the fallback tracks the smallest Y while walking towards index 0.
                    if (point2.Y < maxRelativeStrain)
                    {
                        maxRelativeStrain = point2.Y;
                        inx1 = i;
                    }
                    if (point1.Y < maxRelativeStrain)
                    {
                        maxRelativeStrain = point1.Y;
                        inx1 = i + 1;
                    }

                    Point pointIntersect = new Point();
                    if (NurbsUtils.IntersectGeom2D(pointFrom, vecReverse, point1, vec1, ref pointIntersect, 1e-12) == IntersectionInfo.Intersection)
                    {
                        Vector vcToPoint = pointIntersect - point1;
                        if (vcToPoint.Length <= vec1.Length * 0.05)
                        {
                            inx1 = i + 1;
                            break;
                        }
                        vcToPoint = point2 - pointIntersect;
                        if (vcToPoint.Length <= vec1.Length * 0.05)
                        {
                            inx1 = i;
                            break;
                        }
                        // Insertion at i + 1 places the point between point2 (i) and point1;
                        // indices below i are unaffected, the tension yield index above it moves up.
                        _diagram.Insert(i + 1, pointIntersect);
                        if (inx >= 0) inx++;
                        // The new vertex sits at i + 1, and that index becomes the result.
                        inx1 = i + 1;
                        break;
                    }
                }
            }
        }
    }
}

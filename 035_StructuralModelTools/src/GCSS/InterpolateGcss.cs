/*
 * Interpolates a cross section between a master phase and a slave phase at a relative position. It
 * blends the outline and openings of each component with the matching component. It maps each
 * master fibre onto the slave shape through a triangle of nearby vertices and blends it, then
 * attaches a freshly built components attribute that holds stress points. InterpolateGCSS drives
 * the work and calls InterpolateFibre once per fibre. InterpolateFibre relies on
 * GetPointsFromShape numbering the vertices in one fixed order, so the same index addresses
 * matching vertices in both sections. The attribute is built last, because it needs the final
 * fibres and the optional solver results. GetBestAngleForGcssFibreSection is independent of that
 * flow and reuses the same vertex list.
 */
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Services.Common;
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using CI.DataModel;
using SyneLin.WsLibCssService.Gcss;
using SyneLin.GcssModeler;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using CI.Geometry2D;

namespace StructuralModelTools.GCSS
{
    /// <summary>
    /// Holds only static members; the instance constructor does nothing.
    /// </summary>
    public class InterpolateGcss
    {
        public InterpolateGcss()
        {
        }

        /// <summary>
        /// Interpolates current GCSS cross section between 2 phases
        /// </summary>
        /// <param name="cssMater">Cross section in master phase</param>
        /// <param name="cssSlave">Cross section in slave phase</param>
        /// <param name="relPosition">Relative position in the section - eg. 0.1</param>
        /// <returns>CSS at relative position at input or null if something went wrong</returns>
        public static ICrossSection InterpolateGCSS(ICrossSection cssMater, ICrossSection cssSlave, double relPosition, ICrossSectionSolver cssCalculator)
        {
            // Components are matched purely by their index, so both sections must have the same
            // count; a mismatch returns null rather than a partial section. cssCalculator may be
            // null, in which case no mesh or forces are computed.
            if (cssMater.CssComponents.Count != cssSlave.CssComponents.Count)
            {
                return null;
            }

            // The clone supplies everything that is not interpolated below, such as component
            // order and materials, from the master. Its outlines, openings and fibre list are then
            // replaced.
            var interpolatedCss = cssMater.Clone() as ICrossSection;

            for (int i = 0; i < cssMater.CssComponents.Count; i++)
            {
                var compMater = cssMater.CssComponents.ElementAt(i);
                var compSlave = cssSlave.CssComponents.ElementAt(i);
                var compInter = interpolatedCss.CssComponents.ElementAt(i);

                compInter.Geometry.Outline = GeometryInterpolation.InterpolatePolylines(compMater.Geometry.Outline, compSlave.Geometry.Outline, relPosition);

                // A null outline from the polyline interpolation aborts the whole interpolation
                // with null, even if earlier components succeeded.
                if (compInter.Geometry.Outline == null)
                {
                    return null;
                }

                // Openings are matched by index as well, so their counts must agree per component.
                if (compMater.Geometry.Openings.Count != compSlave.Geometry.Openings.Count)
                {
                    return null;
                }

                for (int j = 0; j < compMater.Geometry.Openings.Count; j++)
                {
                    IPolyLine2D shape1 = compMater.Geometry.Openings.ElementAt(j);
                    IPolyLine2D shape2 = compSlave.Geometry.Openings.ElementAt(j);
                    IPolyLine2D shapeInter = compInter.Geometry.Openings.ElementAt(j);
                    shapeInter = GeometryInterpolation.InterpolatePolylines(shape1, shape2, relPosition);

                    if (shapeInter == null)
                    {
                        return null;
                    }

                    // Writing the result back into the list at index j is what changes the
                    // component; assigning the local variable alone would leave the cloned opening
                    // in place.
                    compInter.Geometry.Openings[j] = shapeInter;
                }
            }

            // Master stress points are paired with fibres by index only when their count equals
            // the master fibre count; otherwise index i would not reliably identify the stress
            // point of fibre i, and no pairing is made.
            var att1 = cssMater as ElementWithAttributes;
            var masterComps = att1.GetAttribute<GcssComponentsAttribute>();
            List<IGcssFibre> masterComponentsFromAtt = null;
            bool isFiberStressPointSection = false;
            if (masterComps != null)
            {
                masterComponentsFromAtt = masterComps.StressPoints;

                if (cssMater.Fibres.Count == masterComponentsFromAtt.Count)
                {
                    isFiberStressPointSection = true;
                }
            }

            var interpolatedGcssFibres = new List<Tuple<ICssFibre, IGcssFibre>>();

            for (int i = 0; i < cssMater.Fibres.Count; i++)
            {
                var fibreMater = cssMater.Fibres[i];
                ICssFibre fibreSlave = null;
                // The slave may have fewer fibres than the master; fibreSlave is then null, and
                // InterpolateFibre uses it only in its fallback branch.
                if (cssSlave.Fibres.Count > i)
                {
                    fibreSlave = cssSlave.Fibres[i];
                }

                Point interpolatedPosition = InterpolateGcss.InterpolateFibre(fibreMater, fibreSlave, cssMater, cssSlave, relPosition);
                // The position comes from the interpolation and the material number from the
                // master fibre; the stress diagram and material name are attached later from the
                // paired stress point.
                ICssFibre interpolatedFibre = new CssFibre(interpolatedPosition.ToIdaComPoint2D());
                interpolatedFibre.MaterialNumber = fibreMater.MaterialNumber;
                if (isFiberStressPointSection)
                {
                    interpolatedGcssFibres.Add(new Tuple<ICssFibre, IGcssFibre>(interpolatedFibre, masterComponentsFromAtt[i]));
                }
                else
                {
                    interpolatedGcssFibres.Add(new Tuple<ICssFibre, IGcssFibre>(interpolatedFibre, null));
                }
            }

            // A new list replaces the cloned fibres, so the interpolated section has exactly as
            // many fibres as the master.
            interpolatedCss.Fibres = new List<ICssFibre>(interpolatedGcssFibres.Count);
            foreach (var fibre in interpolatedGcssFibres)
            {
                interpolatedCss.Fibres.Add(fibre.Item1);
            }

            // Element sizes and regions are filled in the same component order, so CreateMesh
            // receives two parallel lists.
            List<double> elementSizes = new List<double>(interpolatedCss.CssComponents.Count);
            List<IRegion2D> internalRegions = new List<IRegion2D>();
            foreach (var comp in interpolatedCss.CssComponents)
            {
                double elementSize = comp.Geometry.GetMeshElementSize();
                elementSizes.Add(elementSize);
                internalRegions.Add(comp.Geometry);
            }

            // Performs CSS calculation if the input service was valid
            ICrossSectionFResults cssCalcRes = null;
            // With a solver, the internal forces and prestress are computed on the interpolated
            // geometry, and the results are later used for per-fibre loads. Without one, no loads
            // are attached to the stress points.
            if (cssCalculator != null)
            {
                IMesh mesh = cssCalculator.CreateMesh(internalRegions, elementSizes);

                cssCalcRes = cssCalculator.CalculateInternalForces(interpolatedCss, mesh, false);
                interpolatedCss.UpdateFibreMaterials(false);
                interpolatedCss.RcPrestress = cssCalcRes.Prestress;
            }
            else
            {
                interpolatedCss.UpdateFibreMaterials(true);
            }

            // The attribute is built only after the fibres and results exist. Any attribute
            // inherited from the master clone is removed first, so the section carries a single
            // attribute describing the interpolated geometry.
            GcssComponentsAttribute att = InterpolateGcss.CreateGCSSComponentAttributeAndCalculate(interpolatedCss, cssCalcRes, interpolatedGcssFibres);

            var att2 = (interpolatedCss as CI.DataModel.ElementWithAttributes).GetAttribute<GcssComponentsAttribute>();
            if (att2 != null)
            {
                (interpolatedCss as CI.DataModel.ElementWithAttributes).RemoveAttribute(att2);
            }

            (interpolatedCss as CI.DataModel.ElementWithAttributes).AddAttribute(att);
            return interpolatedCss;
        }

        public static Point InterpolateFibre(ICssFibre fibre, ICssFibre fibreSlave, ICrossSection cssMater, ICrossSection cssSlave, double factor)
        {
            // Both lists use the same vertex order, and Item1 is the vertex's original index.
            // After the master list is sorted, pointsSlave[Item1] is still the matching slave
            // vertex, which requires both sections to have the same vertex layout.
            var pointsMater = InterpolateGcss.GetPointsFromShape(cssMater);
            var pointsSlave = InterpolateGcss.GetPointsFromShape(cssSlave);

            // Sorts master vertices by ascending distance from the fibre; null entries compare as
            // equal.
            pointsMater.Sort((p1, p2) =>
            {
                if (p1 == null || p2 == null)
                    return 0;

                Vector r1, r2;
                r1 = new Vector(p1.Item2.X - fibre.Position.X, p1.Item2.Y - fibre.Position.Y);
                r2 = new Vector(p2.Item2.X - fibre.Position.X, p2.Item2.Y - fibre.Position.Y);
                return r1.Length.CompareTo(r2.Length);
            });

            List<int> squarePointIds = new List<int>();

            // Add first, closest point
            squarePointIds.Add(0);
            // vectPrev stays fixed on the closest vertex and is the reference direction for every
            // later candidate test.
            Vector vectPrev = new Vector(pointsMater[0].Item2.X - fibre.Position.X, pointsMater[0].Item2.Y - fibre.Position.Y);

            // Fibre lies on the closest point
            if (vectPrev.Length < 0.0003)
            {
                return InterpolateGcss.InterpolateTwoPoints(pointsMater[0].Item2, pointsSlave[pointsMater[0].Item1].Item2, factor);
            }

            double prevLen = 0;
            int numOfPointFound = 1;

            // Add next closest points
            for (int i = 1; i < pointsMater.Count; i++)
            {
                Vector vect = new Vector(pointsMater[i].Item2.X - fibre.Position.X, pointsMater[i].Item2.Y - fibre.Position.Y);
                // len is a dot product, not a length. A candidate is accepted when its dot product
                // differs by more than 0.72 from the last accepted one; the first candidate is
                // compared with 0. Example: vectPrev (1,0) and candidate (0.5,2) give 0.5, which
                // is rejected; candidate (1,1) gives 1, which is accepted and becomes prevLen. The
                // threshold is absolute, so it depends on the coordinate scale.
                double len = Vector.Multiply(vectPrev, vect);
                if (Math.Abs(len - prevLen) > 0.72)
                {
                    squarePointIds.Add(i);
                    prevLen = len;
                    numOfPointFound += 1;
                }

                if (numOfPointFound >= 3)
                {
                    break;
                }
            }

            // Add remaining points with lower tolerance
            if (numOfPointFound < 3)
            {
                // The second pass skips vertices that are already chosen, restarts the comparison
                // from 0 and lowers the threshold to 0.35, still stopping at three vertices.
                prevLen = 0;
                for (int i = 1; i < pointsMater.Count; i++)
                {
                    if (!squarePointIds.Contains(i))
                    {
                        Vector vect = new Vector(pointsMater[i].Item2.X - fibre.Position.X, pointsMater[i].Item2.Y - fibre.Position.Y);
                        double len = Vector.Multiply(vectPrev, vect);
                        if (Math.Abs(len - prevLen) > 0.35)
                        {
                            squarePointIds.Add(i);
                            prevLen = len;
                            numOfPointFound += 1;
                        }

                        if (numOfPointFound >= 3)
                        {
                            break;
                        }
                    }
                }
            }

            // Without three vertices there is no triangle. The fallback blends the master fibre
            // linearly toward the slave fibre at the same index, or keeps the master position when
            // that slave fibre does not exist.
            if (numOfPointFound < 3)
            {
                if (fibreSlave == null)
                    return fibre.Position.DaCreatePoint2D();
                return InterpolateGcss.InterpolateTwoPoints(fibre.Position.DaCreatePoint2D(), fibreSlave.Position.DaCreatePoint2D(), factor);
            }

            Vector vec1, vec2, vec3;
            Point A, B, C;

            // Create three interpolation vectors (based on triangle)
            A = pointsMater[squarePointIds[0]].Item2;
            B = pointsMater[squarePointIds[1]].Item2;
            C = pointsMater[squarePointIds[2]].Item2;
            vec1 = new Vector(A.X - C.X, A.Y - C.Y);
            vec2 = new Vector(B.X - C.X, B.Y - C.Y);
            vec3 = new Vector(fibre.Position.X - C.X, fibre.Position.Y - C.Y);

            Point r1, r2, r3;
            r1 = pointsSlave[pointsMater[squarePointIds[0]].Item1].Item2;
            r2 = pointsSlave[pointsMater[squarePointIds[1]].Item1].Item2;
            r3 = pointsSlave[pointsMater[squarePointIds[2]].Item1].Item2;

            Vector slaveVec1 = new Vector(r1.X - r3.X, r1.Y - r3.Y);
            Vector slaveVec2 = new Vector(r2.X - r3.X, r2.Y - r3.Y);

            double slaveSumX = slaveVec1.X + slaveVec2.X;
            double materSumX = vec1.X + vec2.X;
            double slaveSumY = slaveVec1.Y + slaveVec2.Y;
            double materSumY = vec1.Y + vec2.Y;

            // Each axis is scaled separately: the fibre offset from C is multiplied by the ratio
            // of the summed slave edge component to the summed master edge component, then
            // anchored at r3. Example: C=(0,0), A=(1,0), B=(0,1), slave r3=(0,0), r1=(2,0),
            // r2=(0,2), fibre (0.25,0.5) give tmpx 0.5 and tmpy 1, so the mapped point is (0.5,1).
            double tmpx = slaveSumX * vec3.X / materSumX;
            // A near-zero sum on either side makes the ratio meaningless, so that coordinate
            // collapses onto r3.
            if (slaveSumX.IsEqual(0.0, 1e-08) || materSumX.IsEqual(0.0, 1e-08))
            {
                tmpx = 0;
            }

            double tmpy = slaveSumY * vec3.Y / materSumY;
            if (slaveSumY.IsEqual(0.0, 1e-08) || materSumY.IsEqual(0.0, 1e-08))
            {
                tmpy = 0;
            }

            double xx = tmpx + r3.X;
            double yy = tmpy + r3.Y;

            //final interpolation
            return InterpolateGcss.InterpolateTwoPoints(fibre.Position.DaCreatePoint2D(), new Point(xx, yy), factor);
        }

        /// <summary>
        /// Linearly interpolates position between 2 points
        /// </summary>
        /// <param name="a">first point</param>
        /// <param name="b">second point</param>
        /// <param name="factorRelToA">factor</param>
        /// <returns> (factor * (b - a) + a) </returns>
        private static Point InterpolateTwoPoints(Point a, Point b, double factorRelToA)
        {
            // Factor 0 returns a and 1 returns b; values outside 0 to 1 extrapolate along the same
            // line.
            double x = a.X + factorRelToA * (b.X - a.X);
            double y = a.Y + factorRelToA * (b.Y - a.Y);
            return new Point(x, y);
        }

        public static List<Tuple<int, Point>> GetPointsFromShape(ICrossSection cssMater)
        {
            // Order per component: outline start, each outline segment end, then the same for
            // every opening. The id keeps counting across components, so Item1 always equals the
            // entry's list index.
            List<Tuple<int, Point>> points = new List<Tuple<int, Point>>();

            int it = 0;
            foreach (var comp in cssMater.CssComponents)
            {
                points.Add(new Tuple<int, Point>(it++, comp.Geometry.Outline.StartPoint.DaCreatePoint2D()));
                foreach (var segment in comp.Geometry.Outline.Segments)
                {
                    points.Add(new Tuple<int, Point>(it++, segment.EndPoint.DaCreatePoint2D()));
                }

                foreach (var region in comp.Geometry.Openings)
                {
                    points.Add(new Tuple<int, Point>(it++, region.StartPoint.DaCreatePoint2D()));
                    foreach (var segment in region.Segments)
                    {
                        points.Add(new Tuple<int, Point>(it++, segment.EndPoint.DaCreatePoint2D()));
                    }
                }
            }

            return points;
        }

        public static double GetBestAngleForGcssFibreSection(Point fibreCoord, ICrossSection shape)
        {
            var shapePoints1 = InterpolateGcss.GetPointsFromShape(shape);

            int minIndex = 0;
            var minimum = double.MaxValue;
            // Finds the nearest vertex; the strict comparison keeps the first index on ties.
            for (int i = 0; i < shapePoints1.Count; i++)
            {
                var tmp = shapePoints1.ElementAt(i);
                var p = new Vector(tmp.Item2.X - fibreCoord.X, tmp.Item2.Y - fibreCoord.Y);
                if (p.Length < minimum)
                {
                    minimum = p.Length;
                    minIndex = i;
                }
            }

            var ppp = minIndex;
            // Neighbours wrap around the whole vertex list, not around the polyline the vertex
            // belongs to. At a polyline's first or last entry, a neighbour can therefore come from
            // another polyline or component.
            var minIdOne = minIndex - 1;
            var minIdThree = minIndex + 1;
            if (minIdOne < 0)
            {
                minIdOne = shapePoints1.Count - 1;
            }

            if (minIdThree > shapePoints1.Count - 1)
            {
                minIdThree = 0;
            }

            var pp1 = shapePoints1.ElementAt(minIdOne).Item2;
            var pp2 = shapePoints1.ElementAt(ppp).Item2;
            var pp3 = shapePoints1.ElementAt(minIdThree).Item2;
            Vector q1 = new Vector(pp1.X - pp2.X, (pp1).Y - (pp2).Y);
            Vector q2 = new Vector(pp3.X - (pp2).X, pp3.Y - (pp2).Y);

            Vector v1 = new Vector(pp1.X - fibreCoord.X, (pp1).Y - fibreCoord.Y);
            Vector v2 = new Vector(pp2.X - fibreCoord.X, (pp2).Y - fibreCoord.Y);
            Vector v3 = new Vector(pp3.X - fibreCoord.X, pp3.Y - fibreCoord.Y);

            bool noDet = false;
            // noDet means the fibre is very close to the nearest vertex relative to its
            // neighbours. Example: a distance of 0.01 to the vertex against 1 to a neighbour is
            // below 5%, so the flag is set.
            if (v2.Length < 0.05 * v1.Length)
            {
                noDet = true;
            }

            if (v2.Length < 0.05 * v3.Length)
            {
                noDet = true;
            }

            if (noDet)
            {
                // A zero-length adjacent edge leaves no bisector, so the direction from the fibre
                // to the vertex is used instead; otherwise the bisector of the two unit edges is
                // used.
                if (q1.Length.IsZero(1e-09) || q2.Length.IsZero(1e-09))
                {
                    // AngleBetween gives signed degrees from the +X axis; dividing by 180 and
                    // multiplying by PI returns radians.
                    return Vector.AngleBetween(new Vector(1, 0), v2) / 180 * Math.PI;
                }

                q1.Normalize();
                q2.Normalize();
                Vector inBetweenVector = q1 + q2;
                return Vector.AngleBetween(new Vector(1, 0), inBetweenVector) / 180 * Math.PI;
            }

            // Away from the vertex, the fibre-to-vertex vectors of the two adjacent vertex pairs
            // are summed, and the direction of the shorter sum is returned.
            Vector a = v1 + v2;
            Vector b = v2 + v3;

            if (a.Length > b.Length)
            {
                return Vector.AngleBetween(new Vector(1, 0), b) / 180 * Math.PI;
            }

            return Vector.AngleBetween(new Vector(1, 0), a) / 180 * Math.PI;
        }

        private static GcssComponentsAttribute CreateGCSSComponentAttributeAndCalculate(ICrossSection css, ICrossSectionFResults results, List<Tuple<ICssFibre, IGcssFibre>> interpolatedFibres)
        {
            // A section without components yields no attribute (null).
            if (css.CssComponents.Count == 0)
            {
                return null;
            }

            var cssFactory = new CssFactory(null, null);
            GcssComponentsAttribute att = new GcssComponentsAttribute();

            IList<IRegion2D> forInteractionCurveIRegion = new List<IRegion2D>();
            int i = css.CssComponents.Count;

            // Copies base information about components from interpolated section
            for (int k = 0; k < i; k++)
            {
                CssComponentDataItem cs = new CssComponentDataItem();
                var css_k = css.CssComponents[k];
                // Each component's origin is its outline start point; the contour is generated
                // shifted by minus that origin, so the contour data is local to the component.
                cs.X0 = css_k.Geometry.Outline.StartPoint.X;
                cs.Y0 = css_k.Geometry.Outline.StartPoint.Y;
                var shape = css_k.Geometry.Clone() as IRegion2D;
                cs.ContourData = cssFactory.GenerateFromIRegion2d(css_k.Material, shape, -cs.X0, -cs.Y0, 0);

                cs.ContourData.ItemName = Strings.General.Concrete + "-" + (k + 1).ToString();
                cs.SetItemName2(Strings.General.Concrete + "-" + (k + 1).ToString());

                // FirstStressPointNo and NextComponentNumber use 1-based numbers, while
                // CssComponentNumber is the 0-based k. With three components the chain is 2, 3, 0,
                // where 0 ends it.
                cs.FirstStressPointNo = k + 1;

                // To keep last fibre structure 
                cs.NextComponentNumber = (k == i - 1) ? 0 : k + 2;
                cs.CssComponentNumber = k;

                // For complete information about component - one has to use GCSS
                att.CssComponents.Insert(k + 1, cs);
            }

            foreach (var comp in css.CssComponents)
            {
                forInteractionCurveIRegion.Add(comp.Geometry);
            }

            // Each fibre goes to the first region that contains it; needed_shape is 1-based, and
            // -1 means none was found.
            long iFibr = interpolatedFibres.LongCount();

            var shpPoints2 = new Dictionary<int, StressPointDataItem>();

            var substractedFibreIds = new List<int>();

            // Convert interpolated Fibres to GCSS fibres and add stress diagram, if any
            for (int i2 = 0; i2 < iFibr; i2++)
            {
                var fibre = interpolatedFibres[i2].Item1;
                int needed_shape = -1;
                Point tmpPoint = fibre.Position.DaCreatePoint2D();

                for (int j = 0; j < forInteractionCurveIRegion.Count; j++)
                {
                    var css_j = forInteractionCurveIRegion[j];
                    // tmpPoint is reset for each region and passed by ref. The point that last
                    // passed the test, possibly nudged by 0.0001 along a diagonal, is what the
                    // stress point offsets and the load lookup use.
                    tmpPoint = fibre.Position.DaCreatePoint2D();
                    if (css_j.IsOnRegion(ref tmpPoint, true, 1e-12))
                    {
                        needed_shape = j + 1;
                        break;
                    }

                    // very hacky - we will move a little bit to direction - so the in region test will return true
                    // small movement
                    // up
                    tmpPoint = new Point(fibre.Position.X + 0.0001, fibre.Position.Y + 0.0001);
                    if (css_j.IsOnRegion(ref tmpPoint, true, 1e-12))
                    {
                        needed_shape = j + 1;
                        break;
                    }

                    // down
                    tmpPoint = new Point(fibre.Position.X - 0.0001, fibre.Position.Y + 0.0001);
                    if (css_j.IsOnRegion(ref tmpPoint, true, 1e-12))
                    {
                        needed_shape = j + 1;
                        break;
                    }

                    // left
                    tmpPoint = new Point(fibre.Position.X - 0.0001, fibre.Position.Y - 0.0001);
                    if (css_j.IsOnRegion(ref tmpPoint, true, 1e-12))
                    {
                        needed_shape = j + 1;
                        break;
                    }

                    // rigth
                    tmpPoint = new Point(fibre.Position.X + 0.0001, fibre.Position.Y - 0.0001);
                    if (css_j.IsOnRegion(ref tmpPoint, true, 1e-12))
                    {
                        needed_shape = j + 1;
                        break;
                    }
                }

                if (needed_shape > 0)
                {
                    StressPointDataItem sp = new StressPointDataItem();
                    IRegion2D region = forInteractionCurveIRegion[needed_shape - 1];
                    // Stress point coordinates are relative to the component's outline start,
                    // matching the contour origin used above.
                    sp.X0 = tmpPoint.X - region.Outline.StartPoint.X;
                    sp.Y0 = tmpPoint.Y - region.Outline.StartPoint.Y;
                    sp.ComponentNumber = needed_shape;
                    // StressPointNumber is the 0-based fibre index and also the key in shpPoints2.
                    // Fibres outside every region therefore leave gaps in the numbering.
                    sp.StressPointNumber = i2;

                    // A paired master stress point exists only when the master counts matched in
                    // InterpolateGCSS; the diagram and material name are copied from it.
                    if (interpolatedFibres[i2].Item2 != null)
                    {
                        sp.SetStressDiagramFromDummySolver(interpolatedFibres[i2].Item2.StressDiagram);
                        sp.SetMaterialName(interpolatedFibres[i2].Item2.Material);
                    }

                    if (results != null)
                    {
                        // The load is looked up at the possibly nudged position, which lies inside
                        // the region.
                        var internalForces = results.GetLoadOnFibre(tmpPoint);
                        sp.SetOrginalForces(internalForces, 0);
                    }

                    att.StressPoints.Add(sp);
                    shpPoints2[i2] = sp;
                }
                else
                {
                    // A fibre outside every region gets no stress point and is only recorded here.
                    substractedFibreIds.Add(i2);
                }
            }

            // The dictionary is keyed by fibre index, letting the section attach each stress point
            // to its component item.
            css.AssignStressPointsToComponents(shpPoints2, att.CssComponents);

            return att;
        }
    }
}

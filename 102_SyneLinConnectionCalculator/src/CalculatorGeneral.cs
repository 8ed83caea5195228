/*
 * Engineering checks for bolted, welded and anchored plate connections: bolt preload, buckling,
 * bearing, shear and tension resistances, a weld correlation factor, and 2D contact shapes that
 * welds leave on a plate. The numeric methods are pure functions of their arguments; the buckling
 * coefficient chains the inertia, Euler force, relative slenderness and Fi helpers in that order.
 * The geometry methods move 3D weld lines and plate faces into the local system of one reference
 * plate, then grow, union and clip polygons through ClipperController and OffsetController. No
 * state is kept between calls; each geometry method creates its own controllers.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using ClipperLib;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.ConnectionCalculator.Properties;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>Calculator general static class</summary>
    public static class CalculatorGeneral
    {
        #region Bolt data 3.4

        /// <summary>
        /// Picks a stress factor from three bands of connectorFu and multiplies it by the tensile
        /// area, e.g. connectorFu 8.0E8 with area 2.45E-4 gives 0.45 * 8.0E8 * 2.45E-4 = 88200.
        /// </summary>
        public static double GetPreloadedForce(double connectorFu, double connectorTensileArea)
        {
            double ret = 0.7 * connectorFu;
            // Both bounds are strict, so connectorFu exactly 8.3E8 takes 0.54 and exactly 1.04E9
            // falls through to the initial 0.7.
            if (connectorFu < 8.3E8)
            {
                ret = 0.45 * connectorFu;
            }
            else if (connectorFu < 1.04E9)
            {
                ret = 0.54 * connectorFu;
            }

            return ret * connectorTensileArea;
        }

        /// <summary>Calculates buckling coeff</summary>
        /// <param name="boltData">bolt data</param>
        /// <returns>Returns buckling coefficient</returns>
        public static double CalculateBucklingCoeff(BoltData boltData)
        {
            // The coefficient comes from chaining the Euler critical force, the relative
            // slenderness built on it, and Fi built on the slenderness, then 1 / (Phi + sqrt(Phi^2
            // - lam^2)).
            double L = boltData.Em24Effd();
            double sideA = boltData.Em32Effls();
            double d = boltData.Em29Effl();
            double diameter = Math.Sqrt(4.0 * sideA / Math.PI);
            CalculateMomentOfInertia(boltData);
            double ncr = CalculateEulerCriticalForce(boltData);
            double lam = CalculateRelativeSlenderness(boltData, ncr);
            double Phi = CalculateFi(lam);
            double ki = 1 / (Phi + Math.Sqrt(Phi * Phi - lam * lam));
            // The slenderness at 0 gives Phi 0.451 and ki about 1.109, so the cap holds ki at 1.0;
            // at lam 0.2 the formula already gives exactly 1.0, and at lam 1.0 it gives about
            // 0.54.
            if (ki > 1.0)
            {
                ki = 1.0;
            }

            return ki;
        }

        /// <summary>
        /// Treats the area as a full circle, recovers its diameter as sqrt(4A/pi) and returns
        /// pi*d^4/64; an area of 3.1416E-4 gives d 0.02 and about 7.854E-9.
        /// </summary>
        public static double CalculateMomentOfInertia(BoltData boltData)
        {
            double sideA = boltData.Em32Effls();
            return Math.Pow(Math.Sqrt(4.0 * sideA / Math.PI), 4.0) * Math.PI / 64.0;
        }

        /// <summary>
        /// Plain product of strength, area and reduction factor over the partial factor; a gamma of
        /// zero is not guarded.
        /// </summary>
        public static double CompressionResistance(double fy, double tensionArea, double chi, double gamma)
        {
            return fy * tensionArea * chi / gamma;
        }

        /// <summary>Calculates Euler critical force</summary>
        /// <param name="boltData">bolt data</param>
        /// <returns>Returns calculated euler critical force</returns>
        public static double CalculateEulerCriticalForce(BoltData boltData)
        {
            double youngModul = 2.1E11;
            // The length used in the Euler formula is twice the Em24Effd value and enters squared,
            // so doubling Em24Effd cuts the critical force to a quarter.
            double k = 2.0 * boltData.Em24Effd();
            return Math.Pow(Math.PI, 2.0) * youngModul * CalculateMomentOfInertia(boltData) / Math.Pow(k, 2.0);
        }

        /// <summary>
        /// Takes sqrt(Em32Effls * Em29Effl / ncr); ncr must be positive and come from
        /// CalculateEulerCriticalForce for the same bolt data.
        /// </summary>
        public static double CalculateRelativeSlenderness(BoltData boltData, double ncr)
        {
            double a = boltData.Em32Effls();
            double d = boltData.Em29Effl();
            return Math.Sqrt(a * d / ncr);
        }

        /// <summary>Calculates Fi</summary>
        /// <param name="lam">lambda</param>
        /// <returns>fi</returns>
        public static double CalculateFi(double lam)
        {
            double Alfa = 0.49;
            // At lam 1.0: 0.5 * (1 + 0.49 * 0.8 + 1) = 1.196.
            return 0.5 * (1.0 + Alfa * (lam - 0.2) + lam * lam);
        }

        #endregion Bolt data 3.4

        #region Weld 3.4

        /// <summary>Get corelation coeff - based on ultimate stress resistence</summary>
        /// <param name="weldFu">Weld ultimate stress resistence f_u</param>
        /// <returns>Returns corelation coeff</returns>
        public static double GetCorelationCoeff(double weldFu)
        {
            // The bands are inclusive at their upper bounds, e.g. 4.3E8 gives 0.85 while 4.31E8
            // gives 0.9, and anything above 5.1E8 gives 1.
            if (weldFu <= 3.6E8)
            {
                return 0.8;
            }

            if (weldFu <= 4.3E8)
            {
                return 0.85;
            }

            if (weldFu <= 4.9E8)
            {
                return 0.9;
            }

            if (weldFu <= 5.1E8)
            {
                return 0.9;
            }

            return 1;
        }

        #endregion Weld 3.4

        #region Connector 3.4

        /// <summary>
        /// Builds a ConeAreaScaling from the block, anchor positions, per-anchor effective heights
        /// and head size, and returns its areas at once.
        /// </summary>
        public static IList<IPolygon2D> ConeAreas(IConcreteBlock cblock, IDictionary<int, IPoint3D> anchors, IDictionary<int, double> heffs, double headSize, IDictionary<int, IPoint3D> localCenters)
        {
            return new ConeAreaScaling(cblock, anchors, heffs, headSize, localCenters).GetAreas();
        }

        /// <summary>
        /// Gets the smalest areas by block supports.
        /// </summary>
        /// <param name="cblock">The concrete block.</param>
        /// <param name="contacts">The contact regions.</param>
        [Obsolete]
        internal static IRegion2D[] GetConcreteContactRegions(IConcreteBlock cblock, IList<IRegion2D> contacts, IPlate plate)
        {
            // Support areas are built in the plate's local system, merged, then cut down to the
            // block's supporting surface in that same system.
            ClipperController controller = ClipperController.Create();
            IMatrix44 fromLcs = plate.BcsToLcs();

            ConcreteContactStressArea occsa = CrtSupportAreaScaling.Create(CrtSupportAreaScaling.SupportAreaReferenceType(), fromLcs, CrtSupportAreaScalingType.OffsetByPerpendicularDimension);
            // The auxiliary tables are set up before Calculate and the areas are read only after
            // it.
            occsa.AuxTabsInitialize();
            occsa.Calculate();

            IRegion2D[] supportingArea = occsa.GetAreas();

            // The controller is cleared before each boolean step so subjects or clips from the
            // previous step do not enter the next result.
            controller.Clear();
            controller.AddPolygons(supportingArea, PolyType.ptSubject);
            IRegion2D[] result = controller.GetUnion().ToArray();

            //Boolean operation clip
            IPolyLine2D exclude = cblock.SupportingSurface().Outline.Transform(fromLcs);
            controller.Clear();
            controller.AddPolygons(result, PolyType.ptSubject);
            controller.AddPolyLine(exclude, PolyType.ptClip);
            return controller.Intersect().ToArray();
        }

        /// <summary>
        /// Grows each contact shape by effectiveDistance with miter joins, unions the grown shapes
        /// so overlaps merge, then intersects the union with the base plate's face outline so no
        /// area passes the plate edge.
        /// </summary>
        public static IEnumerable<IRegion2D> BuildEffectiveShape(IList<IRegion2D> contactShapes, IPlate basePlate, double effectiveDistance)
        {
            ClipperController controller = ClipperController.Create();
            OffsetController offsetController = OffsetController.Create();

            var offsetedContact = new List<IRegion2D>(contactShapes.Count);
            foreach (IRegion2D contactShape in contactShapes)
            {
                controller.Clear();
                var expandedContact = offsetController.Build(contactShape, effectiveDistance, JoinType.jtMiter, EndType.etClosedPolygon);
                offsetedContact.Add(expandedContact);
            }

            controller.AddPolygons(offsetedContact, PolyType.ptSubject);
            var contactShapeArray = controller.GetUnion().ToArray();

            // The plate outline is taken into the plate's local system, the same 2D frame the
            // contact shapes are expected to use.
            IPolyLine2D exclude = basePlate.BcsFace().Outline.Transform(basePlate.BcsToLcs());
            controller.Clear();
            controller.AddPolygons(contactShapeArray, PolyType.ptSubject);
            controller.AddPolyLine(exclude, PolyType.ptClip);
            contactShapeArray = controller.Intersect().ToArray();

            return contactShapeArray;
        }

        /// <summary>
        /// Collects the 2D regions, in the plate's local system, where welds join other plates to
        /// this plate: whole faces, strips of the welded plate's thickness along the weld, or
        /// merged outlines for plates of one connected beam. Side 0 keeps every weld, side 1 keeps
        /// welds on the positive side of the plate location point, and any other value keeps the
        /// negative side.
        /// </summary>
        public static IList<IRegion2D> CreateContactShapeToPlate(IConnectionModel model, IPlate plate, short side, bool includeInternalWelds = false)
        {
            var contactShapes = new List<IRegion2D>();
            IEnumerable<IWeld> welds = model.Connection.GetAllWelds();

            // Column, end, flange and CRT column plates always take the welds of the connected
            // beams as well, whatever the caller passed.
            if (plate.PartType.HasFlag(ConnectionPartType.ColumnPlate)
                || plate.PartType.HasFlag(ConnectionPartType.EndPlate)
                || plate.PartType.HasFlag(ConnectionPartType.FlangePlate)
                || plate.PartType.HasFlag(ConnectionPartType.CrtColumn))
            {
                includeInternalWelds = true;
            }

            if (includeInternalWelds)
            {
                welds = welds.Concat(model.Connection.ConnectedBeams.SelectMany(cb => cb.Connection.GetAllWelds()));
            }

            List<(IWeld, int)> welds_on_plate = new List<(IWeld, int)>();
            var cbeamWelds = new Dictionary<IConnectedBeam, List<(IWeld, int)>>();
            foreach (var weld in welds)
            {
                // ip is the index of the other plate in the weld's pair: 1 when this plate is
                // first, 0 when it is second, and -1 when the weld does not touch this plate,
                // which skips it.
                int ip = -1;
                if (weld.GetPlates()[0] == plate)
                {
                    ip = 1;
                }
                else if (weld.GetPlates()[1] == plate)
                {
                    ip = 0;
                }

                if (ip >= 0)
                {
                    var otherPlate = weld.GetPlates()[ip] as IPlate;
                    if (otherPlate != null)
                    {
                        // pos and neg are dot products of the plate location point with the first
                        // point of the weld line and of its opposite line; comparing them tells
                        // which side the weld lies on.
                        if (side != 0)
                        {
                            var pos = plate.BcsLocationPoint().DotProduct(weld.BcsLocation().ToPolyLine().GetSegment(0).P1);
                            var neg = plate.BcsLocationPoint().DotProduct(weld.BcsLocation().ToOppositePolyLine().GetSegment(0).P1);
                            // When both lines give the same value the weld line alone cannot tell
                            // the side, so the weld is kept only if some outline segment of the
                            // other plate starts strictly on the requested side.
                            if (Precision.Geometry.AlmostEqual(pos, neg, 1e-10))
                            {
                                if (
                                    !otherPlate.BcsFace().Outline.Segments().Any(
                                        s =>
                                            side == 1 ? plate.BcsLocationPoint().DotProduct(s.P1) > 0.0 : plate.BcsLocationPoint().DotProduct(s.P1) < 0.0))
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // Otherwise side 1 needs the larger value to be positive and the
                                // negative side needs the smaller value to be negative, e.g. pos
                                // 0.3 and neg -0.1 pass both tests.
                                double dot = side == 1 ? Math.Max(pos, neg) : Math.Min(pos, neg);

                                if (!(side == 1 ? dot > 0 : dot < 0))
                                {
                                    continue;
                                }
                            }
                        }

                        // Welds to plates owned by a connected beam are grouped per beam so the
                        // beam's plates can be merged into one outline; the rest are handled weld
                        // by weld.
                        if (otherPlate.Owner is IConnectedBeam cbeam)
                        {
                            List<(IWeld, int)> beamWelds;
                            if (cbeamWelds.TryGetValue(cbeam, out beamWelds) == false)
                            {
                                beamWelds = new List<(IWeld, int)>();
                                cbeamWelds.Add(cbeam, beamWelds);
                            }

                            beamWelds.Add((weld, ip));
                        }
                        else
                        {
                            welds_on_plate.Add((weld, ip));
                        }
                    }
                }
            }

            foreach (var item in welds_on_plate)
            {
                IRegion2D contactShape;
                var otherPlate = item.Item1.GetPlates()[item.Item2] as IPlate;
                // If the other plate coincides with this plate and this plate was the first in the
                // weld's pair, the whole face of the other plate is used.
                if (Precision.Geometry.AlmostEqual(otherPlate, plate) && item.Item2 == 1)
                {
                    contactShape = otherPlate.BcsFace().Transform(plate.BcsToLcs());
                }
                else
                {
                    var plateLineLcs = item.Item1.BcsLocation().ToPolyLine().Transform(plate.BcsToLcs());  // plateLine in Lcs of column to ensure that all the coordinates are in 2D

                    // Offsetting the weld line by plus and minus half the other plate's depth
                    // gives the two long edges of a strip that thick.
                    IPolyLine2D downLineLcs = plateLineLcs.Offset(otherPlate.BcsDepth / 2); // moving every line 1/2 thickness away
                    IPolyLine2D upLineLcs = plateLineLcs.Offset(-otherPlate.BcsDepth / 2);
                    contactShape = Hull(downLineLcs, upLineLcs).ToRegion(); // creation of the hull as a result of these two lines
                }

                contactShapes.Add(contactShape);
            }

            foreach (var item in cbeamWelds)
            {
                var welds_on_cbeam = item.Value;

                // Each list holds at least one weld, since a list is only created while adding
                // one; the first weld alone decides between the whole face and built shapes.
                var item0 = welds_on_cbeam[0].Item1.GetPlates()[welds_on_cbeam[0].Item2] as IPlate;
                if (!Precision.Geometry.AlmostEqual(item0, plate) || welds_on_cbeam[0].Item2 != 1)
                {
                    IList<double> width = new List<double>(welds_on_cbeam.Count);
                    var shape = new List<IPolyLine2D>(welds_on_cbeam.Count);

                    foreach (var weld in welds_on_cbeam)
                    {
                        var weldPlate = weld.Item1.GetPlates()[weld.Item2] as IPlate;
                        IPolyLine3D weldLine = weld.Item1.BcsLocation().ToPolyLine();
                        // Weld lines whose first segment lies on an edge of the reference plate
                        // are left out of the shape.
                        if (!IsReferencePlateOrtogonal(plate, weldLine))
                        {
                            IPolyLine2D plineSide = weldLine.Transform(plate.BcsToLcs());
                            shape.Add(plineSide);
                            width.Add(weldPlate.BcsDepth);
                        }
                    }

                    IList<IPolyLine2D> outShape;
                    // The hull is tried only when every collected plate depth matches within 1e-6,
                    // i.e. there is no second distinct width; mixed depths skip to the
                    // strip-per-line path below.
                    if (!width.Distinct(1e-6).Skip(1).Take(1).Any())
                    {
                        outShape = UniversalTools.Hull(shape, 1e-6).ToArray();    // all coordinats are already in 2D
                    }
                    else
                    {
                        outShape = new IPolyLine2D[0];
                    }

                    if (outShape.Count > 0)
                    {
                        // A hull count different from the line count means lines were joined, so
                        // the merged outlines replace the single strips and the loop moves to the
                        // next beam.
                        if (outShape.Count != shape.Count)
                        {
                            // width[0] stands for every line here, since the depths were checked
                            // to be equal.
                            double depth = width[0];
                            foreach (IPolyLine2D shp in outShape)
                            {
                                if (!shp.IsClosed)
                                {
                                    // An open outline whose end meets its start within 1e-6 is
                                    // closed so it is grown as a region instead of an open line.
                                    if (Precision.Geometry.AlmostEqual(shp.StartPoint, shp.Segments().Last().EndPoint, 1e-6))
                                    {
                                        shp.Close();
                                    }
                                }

                                if (shp.IsClosed)
                                {
                                    Region2D region = shp.ToRegion();

                                    // Closed outlines are grown outward by half the depth with
                                    // round joins.
                                    var result = OffsetController.Create().Build(region, depth / 2.0, JoinType.jtRound, EndType.etOpenRound);
                                    contactShapes.Add(result);
                                }
                                else
                                {
                                    // Open outlines become butt-ended strips of half the depth on
                                    // each side, and each resulting polyline is added as its own
                                    // region.
                                    var offshape = OffsetController.Create().Build(shp, depth / 2.0, JoinType.jtMiter, EndType.etOpenButt, 0.0, false, 5);
                                    foreach (var polyShape in offshape)
                                    {
                                        contactShapes.Add(polyShape.ToRegion());
                                    }
                                }
                            }

                            continue;
                        }
                    }

                    // Reached when the hull gave nothing or did not merge lines: each line gets
                    // its own strip from its own width.
                    for (int i = 0; i < shape.Count; i++)
                    {
                        IPolyLine2D plateLine = shape[i];

                        var upLine = plateLine.Offset(width[i] / 2);
                        var downLine = plateLine.Offset(-width[i] / 2);

                        IPolyLine2D hull = Hull(upLine, downLine);

                        contactShapes.Add(hull.ToRegion()); // creation of the hull as a result of these two lines
                    }
                }
                else
                {
                    // The first weld's plate coincides with this plate as the second of its pair,
                    // so the beam contributes that plate's whole face.
                    contactShapes.Add(item0.BcsFace().Transform(plate.BcsToLcs()));
                }
            }

            return contactShapes;
        }

        /// <summary>
        /// Returns true when both ends of the weld's first segment lie on one segment of the
        /// plate's face outline; other weld segments are not checked.
        /// </summary>
        private static bool IsReferencePlateOrtogonal(IPlate referencePlate, IPolyLine3D weldLocation)
        {
            IPolyLine3D edge = referencePlate.BcsFace().Outline;
            IPoint3D weldStart = weldLocation.GetSegment(0).P1;
            IPoint3D weldEnd = weldLocation.GetSegment(0).P2;
            bool isOnEdge = false;

            foreach (ISegment3D segment3D in edge.Segments())
            {
                bool isStartOnEdge = IsPointOnSegment(weldStart, segment3D);
                bool isEndOnEdge = IsPointOnSegment(weldEnd, segment3D);
                if (isStartOnEdge & isEndOnEdge)
                {
                    isOnEdge = true;
                    break;
                }
            }

            return isOnEdge;
        }

        internal static bool IsPointOnSegment(IPoint3D point, ISegment3D segn)
        {
            double s = 0.0;
            // Tolerances of 0.0001 are used and the segment parameter is discarded, only the hit
            // test is returned.
            return UniversalTools.IsPointOnSegment(segn, point, out s, 0.0001, 0.0001, false);
        }

        /// <summary>
        /// Joins two polylines into one closed loop that runs along the first and back along the
        /// reversed second; e.g. (0,0)-(1,0) and (0,1)-(1,1) give (0,0), (1,0), (1,1), (0,1) and
        /// back.
        /// </summary>
        private static IPolyLine2D Hull(IPolyLine2D edge1, IPolyLine2D edge2)
        {
            // combinig two polylines into one
            IPolyLine2D totalEdge = edge1.Clone();
            // Reversing the second line makes its old end the point joined to the end of the
            // first, so the loop does not cross itself when both run the same way.
            UniversalTools.Reverse(ref edge2);
            // This segment bridges from the end of the first line to the start of the reversed
            // second line.
            ISegment2D connection = new LineSegment2D(edge2.StartPoint);
            totalEdge.Segments().Add(connection);
            foreach (ISegment2D item in edge2.Segments())
            {
                totalEdge.Segments().Add(item);
            }

            totalEdge.Close();
            return totalEdge;
        }

        #endregion Connector 3.4

        #region Bearing Resistance 3.4 or 3.6

        /// <summary>Calculate Bolt Bearing Resistance</summary>
        /// <param name="d"> bold diameter</param>
        /// <param name="plateFu"> plate ultimate stress resistence</param>
        /// <param name="t"> plate thickness</param>
        /// <param name="gammaM2">return ultimate stress partial SF</param>
        /// <param name="alfab">dependend on the bolt used plate and geometric arangement alfab</param>
        /// <param name="k1">k1 support coeff</param>
        /// <returns>Returns bearing resistance</returns>
        public static double BoltBearingResistance(double d, double plateFu, double t, double gammaM2, double alfab, double k1)
        {
            return (k1 * alfab * plateFu * d * t) / gammaM2;
        }

        /// <summary>
        /// Returns the smaller of an lc-based and a diameter-based value, with the factor pair
        /// chosen by hole type: slotted 1.0/2.0, deformation 1.2/2.4, else 1.5/3; slotted wins when
        /// both flags are set.
        /// </summary>
        public static double BoltBearingResistance(double d, double plateFu, double t, double lc, double coeff, bool deformation, bool slottedHole)
        {
            double value1 = 0;
            double value2 = 0;

            if (slottedHole)
            {
                value1 = 1.0 * lc * t * plateFu * coeff;
                value2 = 2.0 * plateFu * d * t * coeff;
            }
            else if (deformation)
            {
                value1 = 1.2 * lc * t * plateFu * coeff;
                value2 = 2.4 * plateFu * d * t * coeff;
            }
            else
            {
                value1 = 1.5 * lc * t * plateFu * coeff;
                value2 = 3 * plateFu * d * t * coeff;
            }

            // With lc 0.03, d 0.02, t 0.01, plateFu 3.6E8, coeff 1 and neither flag: min(162000,
            // 216000) = 162000.
            return Math.Min(value1, value2);
        }

        #endregion Bearing Resistance 3.4

        #region Shear/Tension Resistance 3.4

        public static double BotlShearResistance(double shearArea, double fub, double gammaM2, bool crossThread, string gradeName, double betap)
        {
            // alfav depends only on the grade name and the cross-thread flag; betap and gammaM2
            // scale the result linearly.
            double alfav = GetAlfav(gradeName, crossThread);
            return (betap * alfav * fub * shearArea) / gammaM2;
        }

        public static double BoltTensionResistance(double fub, double tensionArea, double gammaM2, double decreasingFtrd)
        {
            double ret = (0.9 * fub * tensionArea) / gammaM2;
            // Values at or below 1e-3, including zero and negatives, leave the resistance
            // unreduced; e.g. fub 8E8, area 2.45E-4, gammaM2 1.25 gives 141120, and a factor 0.5
            // gives 70560.
            if (decreasingFtrd > 1e-3)
            {
                ret *= decreasingFtrd;
            }

            return ret;
        }

        #endregion Shear/Tension Resistance 3.4

        /// <summary>Gets the coeff alfav, based on grade and cross thread</summary>
        /// <param name="gradeName">grade name of bolt</param>
        /// <param name="crossThread">true if it is cross thread</param>
        /// <returns>Returns alfav</returns>
        public static double GetAlfav(string gradeName, bool crossThread)
        {
            // Without cross thread the grade is never read, so even a null name gives 0.6.
            if (!crossThread)
            {
                return 0.6; // not cross thread
            }
            else if (gradeName != null)
            {
                // The name length and one character pick a single resource grade name to compare;
                // any name that matches none of them gets 0.5.
                switch (gradeName.Length)
                {
                    case 4:
                        switch (gradeName[2])
                        {
                            case '0':
                                if (gradeName.Contains(Resources.BoltMaterials._5600))
                                {
                                    return 0.6;
                                }

                                break;
                            case '2':
                                if (gradeName.Contains(Resources.BoltMaterials._6200))
                                {
                                    return 0.6;
                                }

                                break;
                        }

                        break;
                    case 5:
                        switch (gradeName[2])
                        {
                            case '0':
                                if (gradeName.Contains(Resources.BoltMaterials._8100))
                                {
                                    return 0.6;
                                }

                                break;
                            case '2':
                                if (gradeName.Contains(Resources.BoltMaterials._8200))
                                {
                                    return 0.6;
                                }

                                break;
                        }

                        break;
                    case 3:
                        switch (gradeName[0])
                        {
                            case '4':
                                if (gradeName.Contains(Resources.BoltMaterials._4600))
                                {
                                    return 0.6;
                                }

                                break;
                            case '5':
                                if (gradeName.Contains(Resources.BoltMaterials._5800))
                                {
                                    return 0.6;
                                }

                                break;
                            case '8':
                                if (gradeName.Contains(Resources.BoltMaterials._8800))
                                {
                                    return 0.6;
                                }

                                break;
                        }

                        break;
                }

                return 0.5;
            }

            return 0.5;
        }
    }
}

/*
 * Draws the line loads and point loads of 1D members into a 2D scene as scaled diagrams, arrows
 * and value labels, and converts loads between local and global direction.
 * PresentLoadOnLineMoments and PresentLoadInPoint walk the loads and place each one in
 * member-aligned coordinates: PrepareLoadOnLine does this for line loads, and CreatePtInPlane or
 * GetPointInPlane for point loads. They scale the values with the interpolation points in
 * LoadPresentationSettings and draw them. Depending on TextDepict, labels are written at each
 * section right away, or values are collected into an Extremes accumulator or a list of local
 * extremes and labelled after the loop through PresentExtremeForce and PresentExtremeMoment. The
 * Transform overloads build new load objects whose vectors are rotated by the member's centroidal
 * coordinate system, and FindMinMaxForDrawing widens caller-supplied bounds over a set of line
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using CI.SceneDrw2D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using CI.ConcreteResults;
using GALVENO.UI.Common;
using System.Globalization;
using System.Text;
using CI.Material.Concrete;
using CI.Common;
using CI.Common.Attributes;
using CI.Common.UnitConverters;
using IMember1D = GALVENO.StructModel.Structure.IMember1D;
using CI.ConcreteResultsEC2;
using StructuralModelTools;
using IPointOnLine = CI.Geometry3D.IPointOnLine;
using IPoint3D = CI.Geometry3D.IPoint3D;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        /// <summary>
        /// Writes the label of one collected force extreme at its stored point, Param1. An extreme
        /// whose value is infinite or NaN gets no text. The first alignment puts the text right of
        /// the point when Extr times Param3 is negative (for example Extr=-5 with Param3=1) and
        /// left of it otherwise. For Extreme and LocalExtreme depiction it is replaced by top or
        /// bottom alignment chosen by the same sign test. The callers here pass only those two
        /// modes.
        /// </summary>
        private static void PresentExtremeForce(Scene2D scene, LoadPresentationSettings settings, ForceConverter forceConverter, object converterParam, Extreme<double, Point, double, double> e)
        {
            if (!double.IsInfinity(e.Extr) && !double.IsNaN(e.Extr))
            {
                string txt = forceConverter.Convert(e.Extr, typeof(string), converterParam, CultureInfo.CurrentUICulture) as string;
                var txtAlign = e.Extr * e.Param3 < 0 ? Scene2D.TextAlign.MiddleRight : Scene2D.TextAlign.MiddleLeft;
                txtAlign = txtAlign | Scene2D.TextAlign.TopCenter;
                double angle = 0;
                switch (settings.TextDepict)
                {
                    case TextDepiction.Extreme:
                    case TextDepiction.LocalExtreme:
                        txtAlign = e.Extr * e.Param3 < 0 ? Scene2D.TextAlign.TopCenter : Scene2D.TextAlign.BottomCenter;
                        txtAlign = txtAlign | Scene2D.TextAlign.MiddleLeft;
                        angle = 0;
                        break;
                }
                // The text is anchored at the stored point with zero rotation in the Extreme and
                // LocalExtreme modes.
                scene.AddText(txt, settings.TextHeight, e.Param1, angle, txtAlign, null);
            }
        }

        /// <summary>
        /// Draws the moment diagrams of line loads. Each load becomes an edge from its begin value
        /// at pt0 to its end value at pt1, offset across the member axis and optionally filled. The
        /// first component (Mx) and then the second component (Mz or My, chosen by the projection)
        /// are drawn on the same load points. A load whose member can't be found is skipped.
        /// </summary>
        private static void PresentLoadOnLineMoments(Scene2D scene, IEnumerable<ILoadOnLine> load, List<Member1DPresentationData> members, Projection2D plane, LoadPresentationSettings settings)
        {
            BendMomentConverter converter = new BendMomentConverter();
            Point minPt = settings.MinPtM;
            Point maxPt = settings.MaxPtM;
            // Mx is always governed by its own flag. For XZ and XYZ the second component is Mz,
            // and for XY it is My. For any other projection the second component is drawn without
            // checking a flag. XZ and XY are then swapped before GetForceInPlane is called, while
            // XYZ is kept as it is.
            bool presentFirst = settings.Type.HasFlag(ForceType.Mx);
            bool presentSecond = true;
            object converterParam = null;
            if (plane == Projection2D.XZ || plane == Projection2D.XYZ)
            {
                presentSecond = settings.Type.HasFlag(ForceType.Mz);
                if (plane == Projection2D.XZ)
                {
                    plane = Projection2D.XY;
                }
            }
            else if (plane == Projection2D.XY || plane == Projection2D.XYZ)
            {
                presentSecond = settings.Type.HasFlag(ForceType.My);
                if (plane == Projection2D.XY)
                {
                    plane = Projection2D.XZ;
                }
            }
            // When neither component is enabled, the scene is left unchanged.
            if (!presentFirst && !presentSecond)
            {
                return;
            }
            var factory = new LoadingItemFactoryEC(null);
            Vector[] f = null;
            Point pt0 = default(Point);
            Point pt1 = default(Point);
            Member1DPresentationData currMem = null;
            // position and the orientations are carried between calls of PrepareLoadOnLine, so
            // consecutive loads on the same member reuse the cached start and orientation.
            // eccentricity stays 0 here, so both diagram base points lie on the member axis.
            var position = 0.0;
            var eccentricity = 0.0;
            var horOrientation = 1;
            var verOrientation = 1;
            // maxM gathers values for the Extreme mode, and extremes with localExtreme serve the
            // LocalExtreme mode. noExtreme starts at -100, is set to 0 whenever an enabled
            // component draws nothing for a load, and is handed to CheckExtreme by reference.
            var maxM = new Extremes<Point, double, double>();
            List<Extreme<double, Point, double, double>> extremes = new List<Extreme<double, Point, double, double>>();
            int noExtreme = -100;
            var localExtreme = new Lazy<Extreme<double, Point, double, double>>();
            // minToNeglect drops values within 0.01 of zero. limitToNeglect drops loads below that
            // fraction of the largest moment. For example, maxPt.X=200 with a limit of 0.05
            // ignores a load whose two ends are both under 10.
            double minToNeglect = 0.01;
            double limitToNeglect = settings.LimitToNeglect;
            // The fill region has a transparent, zero-width outline, so only settings.Brush shows
            // and the diagram edge comes from the line drawn with settings.Pen.
            var regionPen = new Scene2D.Pen(System.Windows.Media.Colors.Transparent, 0.0);
            foreach (var lol in load)
            {
                // Returns false when no member shares the load's geometry object; such a load is
                // skipped without touching noExtreme or the collected extremes.
                if (!PrepareLoadOnLine(members, ref currMem, ref position, ref eccentricity, ref horOrientation, ref verOrientation, lol, ref pt0, ref pt1))
                {
                    continue;
                }
                // Index 0 holds the begin values and index 1 the end values, matching pt0 and pt1.
                // X is the first moment component and Y the second.
                f = GetForceInPlane(lol, plane);
                var presented = false;
                if (presentFirst)
                {
                    // The component is drawn only when at least one end reaches the neglect
                    // threshold and at least one end is not close to zero.
                    if (Extension.IsGreaterOrEqual(Math.Abs(f[0].X), maxPt.X * limitToNeglect) || Extension.IsGreaterOrEqual(Math.Abs(f[1].X), maxPt.X * limitToNeglect))
                    {
                        if (!f[0].X.IsZero(minToNeglect) || !f[1].X.IsZero(minToNeglect))
                        {
                            // Each end's ordinate is the magnitude mapped through the settings'
                            // interpolation points, given the value's sign, multiplied by
                            // settings.Scale and halved. verOrientation then flips it to the
                            // member's side.
                            var scale1 = CI.Mathematics.Tools.Interpolate(maxPt, minPt, Math.Abs(f[0].X), false) * Math.Sign(f[0].X) * settings.Scale / 2.0;
                            var scale2 = CI.Mathematics.Tools.Interpolate(maxPt, minPt, Math.Abs(f[1].X), false) * Math.Sign(f[1].X) * settings.Scale / 2.0;
                            scene.AddLine(new Point(pt0.X, pt0.Y + scale1 * verOrientation), new Point(pt1.X, pt1.Y + scale2 * verOrientation), settings.Pen);
                            if (settings.Fill)
                            {
                                var region = new Point[] { pt0, new Point(pt0.X, pt0.Y + scale1 * verOrientation), new Point(pt1.X, pt1.Y + scale2 * verOrientation), pt1 };
                                scene.AddRegion(new CI.GiCL2D.Path2D(region, true), regionPen, settings.Brush);
                            }
                            // pt0 and pt1 move to the middle of the ordinates and the scales are
                            // halved, so the moment symbols and stored extremes sit halfway up the
                            // diagram. For example, scale1=4 with verOrientation=-1 draws the edge
                            // at y-4, then pt0 moves to y-2 and scale1 becomes 2. For the same
                            // load, the second component's diagram then starts from these shifted
                            // points.
                            pt0 = Point.Add(pt0, new Vector(0, scale1 * verOrientation / 2.0));
                            pt1 = Point.Add(pt1, new Vector(0, scale2 * verOrientation / 2.0));
                            scale1 /= 2.0;
                            scale2 /= 2.0;
                            // The symbols are drawn here without text; in Section mode the
                            // labelled calls below follow with the last flag false.
                            DrawBendingMoment(scene, settings, null, f[0].X * verOrientation, pt0, scale1, settings.TextDepict == TextDepiction.Section, true);
                            DrawBendingMoment(scene, settings, null, f[1].X * verOrientation, pt1, scale2, settings.TextDepict == TextDepiction.Section, true);
                            string txt1;
                            string txt2;
                            switch (settings.TextDepict)
                            {
                                case TextDepiction.Section:
                                    txt1 = converter.Convert(f[0].X, typeof(string), null, CultureInfo.CurrentUICulture) as string;
                                    txt2 = converter.Convert(f[1].X, typeof(string), null, CultureInfo.CurrentUICulture) as string;
                                    DrawBendingMoment(scene, settings, txt1, f[0].X * verOrientation, pt0, scale1, true, false);
                                    DrawBendingMoment(scene, settings, txt2, f[1].X * verOrientation, pt1, scale2, true, false);
                                    break;
                                case TextDepiction.Extreme:
                                    // In Extreme mode the values are only collected here and
                                    // labelled once after the loop.
                                    maxM.Check(f[0].X, pt0, scale1, 0);
                                    maxM.Check(f[1].X, pt1, scale2, 0);
                                    break;
                                case TextDepiction.LocalExtreme:
                                    // Each vector is passed with its components swapped relative
                                    // to the second-moment call below, which passes the pair
                                    // unchanged.
                                    CheckExtreme(new[] { new Vector(f[0].Y, f[0].X), new Vector(f[1].Y, f[1].X) }, ref pt0, ref pt1, scale1, scale2, extremes, ref localExtreme, 1, verOrientation, ref noExtreme);
                                    break;
                            }
                            presented = true;
                        }
                    }

                    // Marks that the first component drew nothing for this load.
                    if (!presented)
                    {
                        noExtreme = 0;
                    }
                }

                if (presentSecond)
                {
                    // 2. Okamzik
                    if (!f[0].Y.IsZero(minToNeglect) || !f[1].Y.IsZero(minToNeglect))
                    {
                        // This applies the same drawing as for the first component, but here the
                        // near-zero test comes first and the threshold test second; the threshold
                        // still uses the X of the largest-moment point.
                        if (Extension.IsGreaterOrEqual(Math.Abs(f[0].Y), maxPt.X * limitToNeglect) || Extension.IsGreaterOrEqual(Math.Abs(f[1].Y), maxPt.X * limitToNeglect))
                        {
                            var scale1 = CI.Mathematics.Tools.Interpolate(maxPt, minPt, Math.Abs(f[0].Y), false) * Math.Sign(f[0].Y) * settings.Scale / 2;
                            var scale2 = CI.Mathematics.Tools.Interpolate(maxPt, minPt, Math.Abs(f[1].Y), false) * Math.Sign(f[1].Y) * settings.Scale / 2;
                            scene.AddLine(new Point(pt0.X, pt0.Y + scale1 * verOrientation), new Point(pt1.X, pt1.Y + scale2 * verOrientation), settings.Pen);
                            if (settings.Fill)
                            {
                                var region = new Point[] { pt0, new Point(pt0.X, pt0.Y + scale1 * verOrientation), new Point(pt1.X, pt1.Y + scale2 * verOrientation), pt1 };
                                scene.AddRegion(new CI.GiCL2D.Path2D(region, true), regionPen, settings.Brush);
                            }
                            pt0 = Point.Add(pt0, new Vector(0, scale1 * verOrientation / 2.0));
                            pt1 = Point.Add(pt1, new Vector(0, scale2 * verOrientation / 2.0));
                            scale1 /= 2.0;
                            scale2 /= 2.0;
                            DrawBendingMoment(scene, settings, null, f[0].Y * verOrientation, pt0, scale1, settings.TextDepict == TextDepiction.Section, true);
                            DrawBendingMoment(scene, settings, null, f[1].Y * verOrientation, pt1, scale2, settings.TextDepict == TextDepiction.Section, true);
                            maxM.Check(f[0].Y, pt0, scale1, 0);
                            maxM.Check(f[1].Y, pt1, scale2, 0);

                            string txt1;
                            string txt2;
                            switch (settings.TextDepict)
                            {
                                case TextDepiction.Section:
                                    txt1 = converter.Convert(f[0].Y, typeof(string), converterParam, CultureInfo.CurrentUICulture) as string;
                                    txt2 = converter.Convert(f[1].Y, typeof(string), converterParam, CultureInfo.CurrentUICulture) as string;
                                    DrawBendingMoment(scene, settings, txt1, f[0].Y * verOrientation, pt0, scale1, true, false);
                                    DrawBendingMoment(scene, settings, txt2, f[1].Y * verOrientation, pt1, scale2, true, false);
                                    break;
                                case TextDepiction.Extreme:
                                    maxM.Check(f[0].Y, pt0, scale1, 0);
                                    maxM.Check(f[1].Y, pt1, scale2, 0);
                                    break;
                                case TextDepiction.LocalExtreme:
                                    CheckExtreme(f, ref pt0, ref pt1, scale1, scale2, extremes, ref localExtreme, 1, verOrientation, ref noExtreme);
                                    break;
                            }
                            // After the second component is drawn, continue skips the reset below,
                            // so noExtreme is left as CheckExtreme set it.
                            continue;
                        }
                    }

                    // Reached only when the second component was not drawn for this load.
                    if (presentSecond)
                    {
                        noExtreme = 0;
                    }
                }
            }
            // In Extreme mode the four slots of maxM are labelled, and PresentExtremeMoment skips
            // any slot holding infinity or NaN. In LocalExtreme mode a pending local extreme is
            // added first, but only if the Lazy was ever materialised; every non-null entry is
            // then labelled.
            if (settings.TextDepict == TextDepiction.Extreme && maxM.IsInitialized)
            {
                PresentExtremeMoment(scene, settings, converter, converterParam, maxM.MaxNegative);
                PresentExtremeMoment(scene, settings, converter, converterParam, maxM.MaxPositive);
                PresentExtremeMoment(scene, settings, converter, converterParam, maxM.MinNegative);
                PresentExtremeMoment(scene, settings, converter, converterParam, maxM.MinPositive);
            }
            else if (settings.TextDepict == TextDepiction.LocalExtreme)
            {
                // IsValueCreated is true only after something read localExtreme.Value, so an
                // untouched Lazy adds no default extreme.
                if (localExtreme.IsValueCreated)
                {
                    extremes.Add(localExtreme.Value);
                }
                foreach (var extreme in extremes)
                {
                    if (extreme == null)
                    {
                        continue;
                    }
                    PresentExtremeMoment(scene, settings, converter, converterParam, extreme);
                }
            }
        }

        /// <summary>
        /// Labels one collected moment extreme by drawing the moment symbol again, with the
        /// converted text, at the stored point and scale. Infinite or NaN values produce nothing.
        /// </summary>
        private static void PresentExtremeMoment(Scene2D scene, LoadPresentationSettings settings, BendMomentConverter momentConverter, object converterParam, Extreme<double, Point, double, double> e)
        {
            if (!double.IsInfinity(e.Extr) && !double.IsNaN(e.Extr))
            {
                string txt = momentConverter.Convert(e.Extr, typeof(string), converterParam, CultureInfo.CurrentUICulture) as string;
                DrawBendingMoment(scene, settings, txt, e.Extr, e.Param1, e.Param2, true, false);
            }
        }

        /// <summary>
        /// Finds the presentation data of the member whose geometry is the same object as the
        /// load's polyline, and computes the load's begin and end points along the member axis. The
        /// found member is cached in currMember and searched for again only when the geometry
        /// differs, so loads grouped by member avoid repeated list scans. Start position and
        /// orientations come from the first element's data. If the member has no element data, the
        /// values from the previous member, or the caller's initial ones, stay in use.
        /// </summary>
        private static bool PrepareLoadOnLine(List<Member1DPresentationData> members, 
            ref Member1DPresentationData currMember, ref double startPos, ref double ecc, ref int horOrient, ref int verOrient, 
            ILoadOnLine lol, ref Point pt0, ref Point pt1)
        {
            if (currMember == null || !ReferenceEquals(currMember.Member.Geometry, lol.GeometryPolyLine))
            {
                currMember = members.Find(p => ReferenceEquals(p.Member.Geometry, lol.GeometryPolyLine));
                // On failure currMember is left null, so the next call searches the list again.
                if (currMember == null)
                {
                    return false;
                }
                if (currMember.ElementData.Any())
                {
                    startPos = currMember.ElementData[0].StartPoint;
                    horOrient = currMember.ElementData[0].HorizontalOrientation;
                    // Loads given in local direction always use a vertical orientation of 1; other
                    // loads take the element's vertical orientation.
                    verOrient = lol.Direction == LoadDirection.Local ? 1:
                                                               currMember.ElementData[0].VerticalOrientation;
                }
            }
            // x = start + horOrient * length * relative position. For example, start 2, horOrient
            // -1, length 10, begin 0.2 and end 0.5 give x = 0 and x = -3. y is the eccentricity
            // times the vertical orientation.
            pt0 = new Point(startPos + horOrient * currMember.Length * lol.RelativeBeginPosition, verOrient * ecc);
            pt1 = new Point(startPos + horOrient * currMember.Length * lol.RelativeEndPosition, verOrient * ecc);
            return true;
        }

        /// <summary>
        /// The conversion is deferred, so it runs again each time the result is enumerated,
        /// creating new load objects each time for loads that need converting. Each load is paired
        /// with the first member whose geometry is the same object as its polyline.
        /// </summary>
        static IEnumerable<ILoadOnLine> Transform(IEnumerable<ILoadOnLine> load, LoadDirection dir, IEnumerable<IMember1D> members, ILoadingItemFactory lf)
        {
            return load.Select(lol => Transform(lol, dir, members.FirstOrDefault(p => ReferenceEquals(p.Geometry, lol.GeometryPolyLine)), lf));
        }

        /// <summary>
        /// Only loads placed at a point on a line are converted, using the member found through
        /// GetMember; loads on other geometry pass through unchanged.
        /// </summary>
        static IEnumerable<ILoadInPoint> Transform(IEnumerable<ILoadInPoint> load, LoadDirection dir, IEnumerable<IMember1D> members, ILoadingItemFactory lf)
        {
            return load.Select(lip =>
                {
                    if (!(lip.Geometry is IPointOnLine))
                    {
                        return lip;
                    }
                    IPointOnLine plg = lip.Geometry as IPointOnLine;
                    return Transform(lip, dir, plg.GetMember(members), lf);
                });
        }

        /// <summary>
        /// Returns the same instance when the load already has the target direction. Otherwise it
        /// creates a new load through the factory and copies position, type and eccentricities. It
        /// then rotates the begin and end impulses with the member's centroidal system taken at the
        /// begin and end positions respectively.
        /// </summary>
        private static ILoadOnLine Transform(ILoadOnLine load, LoadDirection dir, IMember1D member, ILoadingItemFactory lf)
        {
            if (load.Direction == dir)
            {
                return load;
            }
            var load1 = lf.CreateLoadOnLine();
            load1.Direction = dir;
            load1.GeometryPolyLine = load.GeometryPolyLine;
            load1.RelativeBeginPosition = load.RelativeBeginPosition;
            load1.RelativeEndPosition = load.RelativeEndPosition;
            load1.Type = load.Type;
            load1.ExY = load.ExY;
            load1.ExZ = load.ExZ;
            var zero = new Point3D(0.0, 0.0, 0.0);
            var matrix = member.GetCentroidalLcsOnPositionWithEccentricities(load.RelativeBeginPosition);
            // With the origin at zero, the coordinate system differs from the global one only by
            // its axes, so the impulse is re-expressed as a vector and not offset by the member's
            // location.
            matrix.Origin = zero;
            IPoint3D p = new Point3D(load.Bimp.X, load.Bimp.Y, load.Bimp.Z);
            p = Transform(p, matrix, dir);
            load1.Bimp = new LoadImpulse(p.X, p.Y, p.Z);
            matrix = member.GetCentroidalLcsOnPositionWithEccentricities(load.RelativeEndPosition);
            matrix.Origin = zero;
            p = new Point3D(load.Eimp.X, load.Eimp.Y, load.Eimp.Z);
            p = Transform(p, matrix, dir);
            load1.Eimp = new LoadImpulse(p.X, p.Y, p.Z);
            return load1;
        }

        /// <summary>
        /// Converts point loads the same way: the force and the moment components are both rotated
        /// with the system at the point's relative position from the member start. A point load not
        /// on a line is returned as the original instance.
        /// </summary>
        private static ILoadInPoint Transform(ILoadInPoint load, LoadDirection dir, IMember1D member, ILoadingItemFactory lf)
        {
            if (load.Direction == dir)
            {
                return load;
            }
            var load1 = lf.CreateLoadInPoint();
            load1.Direction = dir;
            load1.Geometry = load.Geometry;
            if (load.Geometry is CI.Geometry3D.IPointOnLine)
            {
                var matrix = member.GetCentroidalLcsOnPositionWithEccentricities((load.Geometry as IPointOnLine).RelativePositionFromStart);
                matrix.Origin = new Point3D();
                IPoint3D p = new Point3D(load.Fx, load.Fy, load.Fz);
                p = Transform(p, matrix, dir);
                load1.Fx = p.X;
                load1.Fy = p.Y;
                load1.Fz = p.Z;
                p.X = load.Mx;
                p.Y = load.My;
                p.Z = load.Mz;
                p = Transform(p, matrix, dir);
                load1.Mx = p.X;
                load1.My = p.Y;
                load1.Mz = p.Z;
                return load1;
            }
            return load;
        }

        /// <summary>
        /// A target of Global applies TransformToLCS and a target of Local applies TransformToGCS;
        /// any other direction value throws ArgumentOutOfRangeException.
        /// </summary>
        private static IPoint3D Transform(IPoint3D point, IMatrix44 matrix , LoadDirection dir)
        {
            if (dir == LoadDirection.Global)
            {
                return matrix.TransformToLCS(point);
            }
            else if(dir == LoadDirection.Local)
            {
                return matrix.TransformToGCS(point);
            }
            throw new ArgumentOutOfRangeException(nameof(dir));
        }

        /// <summary>
        /// Widens the caller's bounds so that maxPf holds the largest and minNf the smallest begin
        /// or end value of each component across all loads. The caller chooses the starting bounds,
        /// and with no loads they come back unchanged. For example, with both bounds starting at
        /// (0,0), a load with begin (3,-1) and end (5,2) yields maxPf (5,2) and minNf (0,-1).
        /// </summary>
        private void FindMinMaxForDrawing(IEnumerable<ILoadOnLine> load, Projection2D plane, ref Vector maxPf, ref Vector minNf)
        {
            Vector[] force;
            foreach (var lol in load)
            {
                force = GetForceInPlane(lol, plane);

                if (force[0].X > maxPf.X)
                {
                    maxPf.X = force[0].X;
                }
                if (force[0].Y > maxPf.Y)
                {
                    maxPf.Y = force[0].Y;
                }
                if (force[1].X > maxPf.X)
                {
                    maxPf.X = force[1].X;
                }
                if (force[1].Y > maxPf.Y)
                {
                    maxPf.Y = force[1].Y;
                }

                if (force[0].X < minNf.X)
                {
                    minNf.X = force[0].X;
                }
                if (force[0].Y < minNf.Y)
                {
                    minNf.Y = force[0].Y;
                }
                if (force[1].X < minNf.X)
                {
                    minNf.X = force[1].X;
                }
                if (force[1].Y < minNf.Y)
                {
                    minNf.Y = force[1].Y;
                }

            }
        }

        /// <summary>
        /// Draws point loads as arrows for the two in-plane force components and as a moment
        /// symbol, each scaled through the force or moment interpolation points in the settings.
        /// Labels are written at once in Section mode, or collected in Extreme and LocalExtreme
        /// modes and labelled after the loop.
        /// </summary>
        private static void PresentLoadInPoint(Scene2D scene, IList<ILoadInPoint> load, List<Member1DPresentationData> members, Projection2D plane, LoadPresentationSettings settings)
        {
            ForceConverter forceConverter = new ForceConverter();
            BendMomentConverter momentConverter = new BendMomentConverter();
            Point minPtForce = settings.MinPtF;
            Point maxPtForce = settings.MaxPtF;
            Point minPtMoment = settings.MinPtM;
            Point maxPtMoment = settings.MaxPtM;
            string txt;
            int rightOrientation = 1,
                vertOrientation = 1;
            // Fx is always governed by its own flag. XZ and XYZ take Fy and either Mz or Mx, and
            // flip both orientations. XY takes Fz and My and flips only the horizontal
            // orientation. Other projections draw the second force and the moment unconditionally,
            // with both orientations at 1.
            var presentFirst = settings.Type.HasFlag(ForceType.Fx);
            bool presentSecond = true;
            bool presentMoment = true;
            object converterParam = null;
            object momConverterParam = null;
            if (plane == Projection2D.XZ || plane == Projection2D.XYZ)
            {
                presentSecond = settings.Type.HasFlag(ForceType.Fy);
                presentMoment = settings.Type.HasFlag(ForceType.Mz) || settings.Type.HasFlag(ForceType.Mx);
                rightOrientation = -1;
                vertOrientation = -1;
            }
            else if (plane == Projection2D.XY || plane == Projection2D.XYZ)
            {
                presentSecond = settings.Type.HasFlag(ForceType.Fz);
                presentMoment = settings.Type.HasFlag(ForceType.My);
                rightOrientation = -1;
            }
            if (!presentFirst && !presentSecond && !presentMoment)
            {
                return;
            }
            Extremes<Point, double, double> maxF = new Extremes<Point, double, double>();
            Extremes<Point, double, double> maxM = new Extremes<Point, double, double>();
            List<Extreme<double, Point, double, double>> extremes = new List<Extreme<double, Point, double, double>>();
            int noExtreme = -100;
            var localExtreme = new Lazy<Extreme<double, Point, double, double>>();
            Vector force;
            double moment;
            double minToNeglect = 0.01;
            Point pt;
            var factory = new LoadingItemFactoryEC(null);
            foreach (var lip in load)
            {
                // A point on a line is positioned by CreatePtInPlane, and the load is skipped when
                // that returns null. Other points are projected with GetPointInPlane.
                if (lip.Geometry is IPointOnLine)
                {
                    var str = CreatePtInPlane(lip.Geometry as IPointOnLine, lip.Direction, members);
                    if (str == null)
                    {
                        continue;
                    }
                    pt = str.Value;
                }
                else
                {
                    pt = GetPointInPlane(lip.Geometry, plane);
                }
                force = GetForceInPlane(lip, plane);
                moment = GetBendingMomentInPlane(lip, plane);

                #region force
                // The arrow is drawn when the value is not near zero, the component is enabled and
                // its magnitude reaches LimitToNeglect times the largest force.
                if (!force.X.IsZero(minToNeglect) & presentFirst && Extension.IsGreaterOrEqual(Math.Abs(force.X), maxPtForce.X * settings.LimitToNeglect))
                {
                    // The arrow runs from the load point to pt.X - scale; for example, scale 3 at
                    // (10, 0) gives an arrow to (7, 0). That far end is where labels and collected
                    // extremes are placed.
                    double scale = CI.Mathematics.Tools.Interpolate(maxPtForce, minPtForce, Math.Abs(force.X), false) * Math.Sign(force.X) * settings.Scale;
                    txt = forceConverter.Convert(force.X, typeof(string), null, CultureInfo.CurrentUICulture) as string;
                    scene.AddLineMarked(pt, new Point(pt.X - scale, pt.Y), Scene2D.CommonShape.DoubleArrow, null, Math.Abs(scale / settings.ArrowSize), settings.Pen);
                    switch (settings.TextDepict)
                    {
                        case TextDepiction.Section:
                            var txtAlign = Scene2D.TextAlign.BottomLeft;
                            var angle = 90;
                            if (settings.TextDepict == TextDepiction.Extreme)
                            {
                                txtAlign = Extension.IsGreaterOrEqual(force.X, 0) ? Scene2D.TextAlign.BottomLeft : Scene2D.TextAlign.BottomRight;
                                angle = 0;
                            }
                            scene.AddText(txt, settings.TextHeight, new Point(pt.X - scale, pt.Y), angle, txtAlign, null);
                            break;
                        case TextDepiction.Extreme:
                            maxF.Check(force.X, new Point(pt.X - scale, pt.Y), scale, 1);
                            break;
                        case TextDepiction.LocalExtreme:
                            CheckExtreme(force.X, new Point(pt.X - scale, pt.Y), scale, extremes, ref localExtreme, ref noExtreme, 1);
                            break;
                    }
                }
                else if (presentFirst && settings.TextDepict == TextDepiction.LocalExtreme)
                {
                    // In LocalExtreme mode, an enabled component that draws nothing sets noExtreme
                    // to 0 for CheckExtreme.
                    noExtreme = 0;
                }
                #endregion
                #region force - second 
                if (!force.Y.IsZero(minToNeglect) & presentSecond && Extension.IsGreaterOrEqual(Math.Abs(force.Y), maxPtForce.X * settings.LimitToNeglect))
                {
                    // The second component's arrow is vertical; its length carries
                    // rightOrientation and its direction carries vertOrientation. For example, in
                    // XZ a positive value with mapped length 2 and Scale 1 gives scale -2 and an
                    // end at pt.Y + 2, while in XY it ends at pt.Y - 2.
                    double scale = CI.Mathematics.Tools.Interpolate(maxPtForce, minPtForce, Math.Abs(force.Y), false) * Math.Sign(force.Y) * rightOrientation * settings.Scale;
                    txt = forceConverter.Convert(force.Y, typeof(string), converterParam, CultureInfo.CurrentUICulture) as string;
                    scene.AddLineMarked(pt, new Point(pt.X, pt.Y + scale * vertOrientation), Scene2D.CommonShape.DoubleArrow, null, Math.Abs(scale / settings.ArrowSize), settings.Pen);

                    switch (settings.TextDepict)
                    {
                        case TextDepiction.Section:
                            // The Section label sits right of the arrow end when force.Y times
                            // vertOrientation is negative and left of it otherwise, bottom-aligned
                            // and rotated 90 degrees.
                            var txtAlign = force.Y * vertOrientation < 0 ? Scene2D.TextAlign.MiddleRight : Scene2D.TextAlign.MiddleLeft;
                            txtAlign = txtAlign| Scene2D.TextAlign.BottomCenter;
                            var angle = 90;
                            if (settings.TextDepict == TextDepiction.Extreme)
                            {
                                txtAlign = force.Y * vertOrientation < 0 ? Scene2D.TextAlign.TopCenter : Scene2D.TextAlign.BottomCenter;
                                txtAlign = txtAlign | Scene2D.TextAlign.MiddleLeft;
                                angle = 0;
                            }
                            scene.AddText(txt, settings.TextHeight, new Point(pt.X, pt.Y + scale * vertOrientation), angle, txtAlign, null);
                            break;
                        case TextDepiction.Extreme:
                            // The product rightOrientation * vertOrientation is passed with the
                            // value; it is 1 in XZ and XYZ, -1 in XY, and 1 otherwise.
                            maxF.Check(force.Y, new Point(pt.X , pt.Y + scale * vertOrientation), scale, rightOrientation * vertOrientation);
                            break;
                        case TextDepiction.LocalExtreme:
                            CheckExtreme(force.Y, new Point(pt.X, pt.Y + scale * vertOrientation), scale, extremes, ref localExtreme, ref noExtreme, rightOrientation * vertOrientation);
                            break;
                    }
                }
                else if (presentSecond && settings.TextDepict == TextDepiction.LocalExtreme)
                {
                    noExtreme = 0;
                }
                #endregion
                #region Moment
                if (!moment.IsZero(minToNeglect) & presentMoment && Extension.IsGreaterOrEqual(Math.Abs(moment), maxPtMoment.X * settings.LimitToNeglect))
                {

                    // The moment symbol size carries no sign and is half the mapped magnitude
                    // times settings.Scale. The sign goes in with the moment value, flipped by
                    // both orientations; for example, in XY a moment of 5 is drawn as -5.
                    double scale = CI.Mathematics.Tools.Interpolate(maxPtMoment, minPtMoment, Math.Abs(moment), false) / 2.0 * settings.Scale;
                    txt = momentConverter.Convert(moment, typeof(string), momConverterParam, CultureInfo.CurrentUICulture) as string;
                    DrawBendingMoment(scene, settings, txt, moment * rightOrientation * vertOrientation, pt, scale, settings.TextDepict == TextDepiction.Section, true);
                    switch (settings.TextDepict)
                    {
                        case TextDepiction.Extreme:
                            maxM.Check(moment, pt, scale, 0);
                            break;
                        case TextDepiction.LocalExtreme:
                            CheckExtreme(moment, pt, scale, extremes, ref localExtreme, ref noExtreme, 0);
                            break;
                    }
                }
                else if (presentMoment && settings.TextDepict == TextDepiction.LocalExtreme)
                {
                    noExtreme = 0;
                }
                #endregion
            }

            // In Extreme mode, force and moment extremes are gathered separately and labelled with
            // their own converters.
            if (settings.TextDepict == TextDepiction.Extreme)
            {
                if (maxF.IsInitialized)
                {
                    PresentExtremeForce(scene, settings, forceConverter, converterParam, maxF.MaxNegative);
                    PresentExtremeForce(scene, settings, forceConverter, converterParam, maxF.MaxPositive);
                    PresentExtremeForce(scene, settings, forceConverter, converterParam, maxF.MinNegative);
                    PresentExtremeForce(scene, settings, forceConverter, converterParam, maxF.MinPositive);
                }
                if (maxM.IsInitialized)
                {
                    PresentExtremeMoment(scene, settings, momentConverter, momConverterParam, maxM.MaxNegative);
                    PresentExtremeMoment(scene, settings, momentConverter, momConverterParam, maxM.MaxPositive);
                    PresentExtremeMoment(scene, settings, momentConverter, momConverterParam, maxM.MinNegative);
                    PresentExtremeMoment(scene, settings, momentConverter, momConverterParam, maxM.MinPositive);
                }
            }
            else if (settings.TextDepict == TextDepiction.LocalExtreme)
            {
                // In LocalExtreme mode forces and moments share one list. When the moment is
                // enabled every entry is labelled as a moment, otherwise every entry is labelled
                // as a force.
                if (localExtreme.IsValueCreated)
                {
                    extremes.Add(localExtreme.Value);
                }
                foreach (var extreme in extremes)
                {
                    if (extreme == null)
                    {
                        continue;
                    }
                    if (presentMoment)
                    {
                        PresentExtremeMoment(scene, settings, momentConverter, momConverterParam, extreme);
                    }
                    else
                    {
                        PresentExtremeForce(scene, settings, forceConverter, converterParam, extreme);
                    }
                }
            }
        }
    }
}

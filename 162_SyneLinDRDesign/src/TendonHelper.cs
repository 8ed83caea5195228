/*
 * Builds prestressing tendons for a 2D design model from a point list that carries a vertical
 * angle at each vertex, and prepares their stress–strain diagrams and 3D geometry. The input
 * polyline is split into pieces that lie inside the given regions, and each piece gets one angle
 * per vertex. A post-tensioned tendon keeps only the first piece, and its ends are trimmed until
 * an anchor plate of the given width fits inside the regions. A piece shorter than a minimum
 * length becomes a placeholder pre-tendon that only carries a nonconformity issue. Other helpers
 * build material diagrams, turn tendon input parameters into discretized polygons, and attach 3D
 * tendon lines to the owning model objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Math.Interpolators;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.ECEN;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesign.Nonconformity.Issues;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.GeometricItems;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Has no fields: every method works only on its arguments and on the model objects they reach.
    /// </summary>
    public static class TendonHelper
    {
        /// <summary>
        /// Returns null when fewer than two points are given or when no piece of the polyline lies
        /// inside the regions. Otherwise it returns the created tendons, which can be an empty list
        /// when every piece is too short or the custom builder returns null. The optional delegates
        /// replace default behaviour: getNonConfType picks the issue type for a too-short piece,
        /// applyNonConfFnc replaces the creation of the placeholder, and func replaces the whole
        /// tendon construction.
        /// </summary>
        internal static IList<ITendon2D> CreateTendons(IScriptExecutionContext executionContext, IDRModel2D model, Model2DGroup preStressGroup, IList<IRegion2D> polylineRegions, DRMaterialPrestressSteel material, IEnumerable<Point> polyPoints, IEnumerable<double> polyVAngles, int constr, int tension, string tempForce, string materialName, PrestressingTendonType tendonType, AnchorInputData startPlate, AnchorInputData endPlate, Func<bool, Type> getNonConfType = null, Func<IScriptExecutionContext, IDRModel2D, Model2DGroup, IPolyLine2D, IList<double>, DRMaterialPrestressSteel, string, ITendon2D> func = null, Func<IDRModel2D, Model2DGroup, string, int, Type, bool> applyNonConfFnc = null)
        {
            if (polyPoints == null || polyPoints.Count() < 2)
                return null;
            IDRDesignMemberData owner = Member2DHelper.GetDRDesignMemberData(executionContext);
            // The value from the owner member serves as the minimum tendon length below. It is NaN
            // when no member data is found, which switches the length check off.
            var commRefLineside = owner?.RefLineInputIsInUpperside() ?? double.NaN;
            IList<Tuple<IPolyLine2D, IList<double>>> cshuelGeoms = TendonHelper.DiscretizeTendonsInRegions(polylineRegions, polyPoints, polyVAngles);
            if (cshuelGeoms == null || cshuelGeoms.Count == 0)
                return null;

            bool startPlatehasGeomErr = false, endPlatehasGeomErr = false;
            if (tendonType == PrestressingTendonType.Post)
            {
                // A post-tensioned tendon is a single piece, so every piece after the first one
                // found inside the regions is dropped.
                if (cshuelGeoms.Count > 1)
                    cshuelGeoms = cshuelGeoms.Take(1).ToList();

                // Both plate checks may trim the piece in place, at its start or its end, so they
                // must run before the tendon shape and input points are taken from it. A false
                // result means no position was found where the plate fits, and it is reported as
                // an issue after the tendon is created.
                startPlatehasGeomErr = !isCenterTendonPolylines(polylineRegions, cshuelGeoms.ElementAt(0), startPlate.Position);
                endPlatehasGeomErr = !isCenterTendonPolylinesReverse(polylineRegions, cshuelGeoms.ElementAt(0), endPlate.Position);
            }

            PhysicalParameter ulsMaterialDiagram;
            // With no material given, the ULS diagram is searched first by material name, then as
            // any prestressing-steel ULS diagram in the model, and is created from the name only
            // when both searches fail. The tendon material is then read back from whichever
            // diagram was found.
            if (material == null)
            {
                ulsMaterialDiagram = !string.IsNullOrEmpty(materialName) ? model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramPrestressSteelULS && (p as MaterialDiagramPrestressSteelULS).MaterialPhysical is DRMaterialPrestressSteel && (p as MaterialDiagram).MaterialPhysical.Name.Equals(materialName) && p.CombinationType == CombinationType.ULS) : null;
                if (ulsMaterialDiagram == null)
                {
                    ulsMaterialDiagram = model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramPrestressSteelULS && (p as MaterialDiagramPrestressSteelULS).MaterialPhysical is DRMaterialPrestressSteel && p.CombinationType == CombinationType.ULS) ?? createTendonMaterialDiagram(executionContext, model, materialName);
                }
                material = (ulsMaterialDiagram as MaterialDiagramPrestressSteelULS).MaterialPhysical as DRMaterialPrestressSteel;

                // The same search order, with creation as the last resort, is repeated for the SLS
                // diagram.
                ulsMaterialDiagram = !string.IsNullOrEmpty(materialName) ? model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramPrestressSteelSLS && (p as MaterialDiagramPrestressSteelSLS).MaterialPhysical is DRMaterialPrestressSteel && (p as MaterialDiagram).MaterialPhysical.Name.Equals(materialName) && p.CombinationType == CombinationType.SLS) : null;
                if (ulsMaterialDiagram == null)
                {
                    ulsMaterialDiagram = model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramPrestressSteelSLS && (p as MaterialDiagramPrestressSteelSLS).MaterialPhysical is DRMaterialPrestressSteel && p.CombinationType == CombinationType.SLS) ?? createSLSTendonMaterialDiagram(executionContext, model, materialName);
                }
            }

            IList<ITendon2D> tendons = new List<ITendon2D>();
            foreach (var geom in cshuelGeoms)
            {
                // The end point is the end of the last segment, since segments store only their
                // end points. A piece with no segments counts as not ending on an edge.
                bool startOnEdge = ReinforcementHelper.IsPointOnRegionEdge(model, geom.Item1.StartPoint);
                bool endOnEdge = geom.Item1.Segments.Count > 0 && ReinforcementHelper.IsPointOnRegionEdge(model, geom.Item1.Segments.LastOrDefault().EndPoint);
                // The bitwise | binds tighter than &&, so the condition reads "not NaN and either
                // end on an edge". When a piece touches a region edge the minimum is capped at
                // 0.1: a member value of 0.3 becomes 0.1, while 0.05 stays 0.05.
                double minLength = !double.IsNaN(commRefLineside) && startOnEdge | endOnEdge ? Math.Min(0.1, commRefLineside) : commRefLineside;
                // The check applies only when the minimum exceeds zero by more than 0.001. A piece
                // shorter than that minimum produces no tendon.
                if (!double.IsNaN(minLength) && TolerancedGeometryHelper.IsGreater(minLength, 0d, 0.001) && TolerancedGeometryHelper.IsLess(geom.Item1.Length, minLength, 1e-10))
                {
                    // When the delegate returns a null issue type, the piece is skipped and no
                    // placeholder is made.
                    var type = getNonConfType != null ? getNonConfType(true) : typeof(IssueReinforcementLengthLessMinimum);
                    if (type == null)
                        continue;
                    // The placeholder, or the custom function, records the issue in the prestress
                    // group. The short piece itself is never stored as a tendon shape.
                    if (applyNonConfFnc == null)
                        CreatePreTendon(model, preStressGroup, constr, tension, tempForce, executionContext != null ? executionContext.MemberId : 0, type);
                    else
                        applyNonConfFnc(model, preStressGroup, tempForce, executionContext != null ? executionContext.MemberId : 0, type);
                    continue;
                }

                // A custom builder takes over creation completely and a null result is dropped.
                // The post-tension plate issues below are not applied to tendons it returns.
                if (func != null)
                {
                    ITendon2D t = func(executionContext, model, preStressGroup, geom.Item1, geom.Item2, material, tempForce);
                    if (t != null)
                        tendons.Add(t);
                    continue;
                }

                Tendon2D ten = null;
                switch (tendonType)
                {
                    case PrestressingTendonType.Pre: { ten = model.Factory.CreatePreTendon(executionContext, preStressGroup); break; }
                    case PrestressingTendonType.Post: { ten = model.Factory.CreatePostTendon(executionContext, preStressGroup); break; }
                    default: break;
                }

                ten.Angle = constr;
                ten.Tension = tension;
                // Without a named force, a name is formatted from the resource pattern and the new
                // tendon's ID, so each tendon gets its own name.
                ten.TensionForce = !string.IsNullOrEmpty(tempForce) ? tempForce : string.Format(Res.TendonTempForceName, ten.ID);
                ten.OwnerMemberId = executionContext != null ? executionContext.MemberId : 0;
                ten.Shape = geom.Item1;

                // Input points pair each vertex with its vertical angle. The start takes angle 0
                // and the end of segment i takes angle i + 1. This relies on the angle list
                // holding exactly one more entry than there are segments, which is how
                // DiscretizeTendonPolyLines builds it.
                ten.InputPoints.Add(geom.Item1.StartPoint, geom.Item2[0]);
                for (int i = 0; i < geom.Item1.Segments.Count; i++)
                {
                    ten.InputPoints.Add(geom.Item1.Segments[i].EndPoint, geom.Item2[i + 1]);
                }

                ten.ULSMaterialDiagram = material;
                tendons.Add(ten);

                // A pre-tendon continues to the next piece. A post-tendon receives the plate
                // issues found earlier and then ends the loop, so at most one post-tendon is
                // created.
                if (tendonType != PrestressingTendonType.Post)
                    continue;
                if (startPlatehasGeomErr)
                    ReinforcementHelper.CheckForIssue(model, preStressGroup, ten, typeof(IssueTendonBeginPlateGeomError));
                if (endPlatehasGeomErr)
                    ReinforcementHelper.CheckForIssue(model, preStressGroup, ten, typeof(IssueTendonEndPlateGeomError));
                break;
            }

            // Physical parameters are attached once, after all tendons and any newly created
            // diagrams exist.
            MaterialHelper.AttachPhysicalParameters(model);

            return tendons;
        }

        /// <summary>
        /// Creates a placeholder pre-tendon with no shape, used only to carry an issue, for example
        /// when a tendon piece is shorter than the minimum length.
        /// </summary>
        internal static void CreatePreTendon(IDRModel2D model, Model2DGroup preStressGroup, int constr, int tension, string tempForce, int ownerId, Type issueType)
        {
            var tendon = new PreTendon2D { TendonInterface = 0 };
            CreatePreTendon(model, preStressGroup, constr, tension, tempForce, ownerId, issueType, tendon);
        }

        private static void CreatePreTendon(IDRModel2D model, Model2DGroup preStressGroup, int constr, int tension, string tempForce, int ownerId, Type issueType, Tendon2D ten)
        {
            ten.Angle = constr;
            ten.Tension = tension;
            // Unlike the main path, the default force name here is the bare resource string, with
            // no ID filled in.
            ten.TensionForce = !string.IsNullOrEmpty(tempForce) ? tempForce : Res.TendonTempForceName;
            ten.OwnerMemberId = ownerId;

            preStressGroup.AddElement(ten);

            ReinforcementHelper.CheckForIssue(model, preStressGroup, ten, issueType);
        }

        /// <summary>
        /// Looks up the prestressing-steel material by the given name and builds its ULS diagram
        /// through GetEcenPrestressDiagram. A material that is not IMatPrestressSteelECEN makes
        /// that call throw, so no diagram is created.
        /// </summary>
        private static MaterialDiagram createTendonMaterialDiagram(IScriptExecutionContext executionContext, IDRModel2D model, string strStressType)
        {
            var ulsMaterial = MaterialHelper.GetDRMaterial(MaterialType.PrestressingSteel, strStressType);
            var result = model.Factory.CreateMaterialDiagram(executionContext, ulsMaterial, GetEcenPrestressDiagram(model, ulsMaterial), false) as MaterialDiagram;
            result.SetCombinationType(CombinationType.ULS);
            return result;
        }

        /// <summary>
        /// Works like the ULS version, but the diagram is built by BuildEcenSlsPrestressDiagram and
        /// marked SLS.
        /// </summary>
        private static MaterialDiagram createSLSTendonMaterialDiagram(IScriptExecutionContext executionContext, IDRModel2D model, string strStressType)
        {
            var ulsMaterial = MaterialHelper.GetDRMaterial(MaterialType.PrestressingSteel, strStressType);
            var result = model.Factory.CreateSLSMaterialDiagram(executionContext, ulsMaterial, GetEcenSlsPrestressDiagram(model, ulsMaterial), false) as MaterialDiagram;
            result.SetCombinationType(CombinationType.SLS);
            return result;
        }

        /// <summary>
        /// Supports only IMatPrestressSteelECEN materials; any other material throws an Exception
        /// carrying the not-implemented message.
        /// </summary>
        internal static PrestressingDiagram GetEcenPrestressDiagram(IDRModel2D model, DRMaterial ms)
        {
            if (ms is IMatPrestressSteelECEN)
            {
                return BuildEcenPrestressDiagram(model, ms);
            }
            else
            {
                throw new Exception(Res.NotImplementedStressType);
            }
        }

        /// <summary>
        /// Builds a piecewise linear strain–stress curve through three points. These are the
        /// origin, the design strength at the strain found by dividing it by the
        /// GetCharacteristicStrength value, and the characteristic yield strength at the ultimate
        /// strain. Example with the fallback stresses and a divisor of 200e9: the points are (0,
        /// 0), (0.005, 1000e6) and (0.05, 1250e6).
        /// </summary>
        internal static PrestressingDiagram BuildEcenPrestressDiagram(IDRModel2D model, DRMaterial ms)
        {
            double ucsc = ms.GetCharacteristicStrength();
            var cs = model.ModelData as IConcSetupECEN;
            // The partial factor comes from the ECEN concrete setup for ULS, or is 1.15 when the
            // model data has no such setup. It divides the design strength and is also passed to
            // the yield-strength query.
            double gamD = cs != null ? cs.GetGamm(GALVENO.Analysis.CombinationType.ULS) : 1.15;
            var mt = ms as IMatPrestressSteelECEN;
            var fy_k = mt != null ? mt.GetCharacteristicYieldStrength(gamD) : 1250e6;
            var fy_d = mt != null ? mt.GetDesignStrength() / gamD : 1000e6;
            // The ultimate strain is 50e-3 when the material is not ECEN prestressing steel.
            // Otherwise it is the setup's limit for the material's design strain, or 0.9 times
            // that strain when there is no setup.
            double e_tu1k = mt != null ? cs != null ? cs.GetUmaxStrainWithSteelTension(mt.GetDesignStrain(), null) : 0.9 * mt.GetDesignStrain() : 50e-3;
            double e_suydk = fy_d / ucsc;
            var pointList = new List<Point>();
            pointList.Add(new Point(0.0, 0.0));
            pointList.Add(new Point(e_suydk, fy_d));
            pointList.Add(new Point(e_tu1k, fy_k));

            return new PrestressingDiagram(new LinearInterpolator(pointList), 1);
        }

        /// <summary>
        /// Builds the same three-point shape for ACI reinforcement, but the curve ends in a flat
        /// plateau because the last point repeats fy_k at the ultimate strain. The second point's
        /// strain is fy_k divided by the characteristic-strength value, with no partial factor
        /// applied.
        /// </summary>
        internal static PrestressingDiagram BuildAciReinforcementDiagram(IDRModel2D model, DRMaterial ms)
        {
            double ucsc = ms.GetCharacteristicStrength();
            var mt = ms as IMatReinforcementACI;
            double fy_k = mt != null ? mt.GetCharacteristicYieldStrength() : 350e6;
            double fy_d = fy_k / ucsc;
            // The fallbacks of 350e6 for stress and 50e-3 for strain apply when the material is
            // not IMatReinforcementACI.
            double e_tu1k = mt != null ? mt.GetUmaxStrainWithSteelTension() : 50e-3;
            var pointList = new List<Point>();
            pointList.Add(new Point(0.0, 0.0));
            pointList.Add(new Point(fy_d, fy_k));
            pointList.Add(new Point(e_tu1k, fy_k * 1.0));

            return new PrestressingDiagram(new LinearInterpolator(pointList), 1);
        }

        /// <summary>
        /// Like GetEcenPrestressDiagram, throws for any material that is not
        /// IMatPrestressSteelECEN.
        /// </summary>
        internal static PrestressingDiagram GetEcenSlsPrestressDiagram(IDRModel2D model, DRMaterial ms)
        {
            if (ms is IMatPrestressSteelECEN)
            {
                return BuildEcenSlsPrestressDiagram(model, ms);
            }
            else
            {
                throw new Exception(Res.NotImplementedStressType);
            }
        }

        /// <summary>
        /// The SLS curve applies no partial factor. The second point uses the material's design
        /// strength directly, and the last point sits at its design strain with the characteristic
        /// yield strength. With the fallbacks and a divisor of 200e9 the points are (0, 0), (0.005,
        /// 1000e6) and (0.05, 1250e6).
        /// </summary>
        internal static PrestressingDiagram BuildEcenSlsPrestressDiagram(IDRModel2D model, DRMaterial ms)
        {
            double ucsc = ms.GetCharacteristicStrength();
            var mt = ms as IMatPrestressSteelECEN;
            double fy_k = mt != null ? mt.GetCharacteristicYieldStrength() : 1250e6;
            double fy_d = mt != null ? mt.GetDesignStrength() : 1000e6;
            double e_dsigmak = mt != null ? mt.GetDesignStrain() : 0.05;

            double e_suydk = fy_d / ucsc;
            var pointList = new List<Point>();
            pointList.Add(new Point(0.0, 0.0));
            pointList.Add(new Point(e_suydk, fy_d));
            pointList.Add(new Point(e_dsigmak, fy_k));

            return new PrestressingDiagram(new LinearInterpolator(pointList), 1);
        }

        /// <summary>
        /// Works like BuildAciReinforcementDiagram, except that the plateau always ends at a strain
        /// of 0.1 instead of the material's ultimate strain.
        /// </summary>
        internal static PrestressingDiagram BuildAciReinforcementCurve(IDRModel2D model, DRMaterial ms)
        {
            double ucsc = ms.GetCharacteristicStrength();
            var mt = ms as IMatReinforcementACI;
            double fy_k = mt != null ? mt.GetCharacteristicYieldStrength() : 350e6;
            double fy_d = fy_k / ucsc;
            var pointList = new List<Point>();
            pointList.Add(new Point(0.0, 0.0));
            pointList.Add(new Point(fy_d, fy_k));
            pointList.Add(new Point(0.1, fy_k * 1.0));

            return new PrestressingDiagram(new LinearInterpolator(pointList), 1);
        }

        /// <summary>
        /// Returns null or a one-element list that pairs a polygon with vertical angles. For
        /// rectangular-size input, the polygon comes from the RC size and the angles are only the
        /// start and end values. For polyline input, NaN angles are filled in, the line is shifted
        /// by the reference point, and it is discretized with a 5 degree step so that curves become
        /// chords. Any other input type throws.
        /// </summary>
        public static IList<Tuple<IPolygon2D, IList<double>>> GetTendonInputPolygon2D(IDRModel2D model, IPrestressingTendonDataParam tendonParam, bool isSelected,
            List<Type> nonComfList)
        {
            Tuple<IPolygon2D, IList<double>> shape = null;

            IList<Tuple<IPolygon2D, IList<double>>> shapes = null;

            switch (tendonParam.GetLineReinfTypeInput())
            {
                case LineReinfTypeInput.RectSize:
                {
                    if (tendonParam.GetReinfShapeRCSize() != null)
                    {
                        var shape2 =
                            ReinfShapeHelper.GetShapeRCSize(model, tendonParam.GetReinfShapeRCSize());
                        List<double> vangles = new List<double>();
                        vangles.Add(tendonParam.GetHAngleAtStart());
                        vangles.Add(tendonParam.GetHAngleAtEnd());

                        shape = new Tuple<IPolygon2D, IList<double>>(
                            shape2,
                            vangles);
                    }

                    break;
                }
                case LineReinfTypeInput.PolyLine2D:
                {
                    if (tendonParam.GetReinfShape2D() != null && tendonParam.GetReinfShape2D().Segments.Count > 0)
                    {
                        var polyLines = GetTendonInputShuelPolyLines(tendonParam.GetReinfShape2D());
                        ProcessPolyLines(polyLines);

                        // Without an RC size the reference point is default(Point), the origin, so
                        // the translation is zero.
                        Point refLinePoint = tendonParam.GetReinfShapeRCSize() == null ? default(Point) : ReinfShapeHelper.GetReferencePoint(model, tendonParam.GetReinfShapeRCSize().ReferenceLine);
                        IPolyLine2D movedPolyLine = polyLines != null ? GeometryHelper.Translate(polyLines.Item1, new Vector(refLinePoint.X, refLinePoint.Y), true) : null;

                        shape = movedPolyLine != null ? GetDiscretizePolyLine(Tuple.Create<IPolyLine2D, IList<double>>(movedPolyLine, polyLines.Item2), 5d) : null;
                    }

                    break;
                }
                default:
                {
                    throw new Exception(Res.NotImplementedInputTendon);
                }
            }

            if (shape != null)
            {
                shapes = new List<Tuple<IPolygon2D, IList<double>>> { shape };
            }

            if (shapes == null || shapes.Count == 0)
                return null;

            return shapes;
        }

        private static Tuple<IPolyLine2D, IList<double>> GetTendonInputShuelPolyLines(GeometricItems.Polyline id)
        {
            var iPolyline2 = id.GetPolyline2();
            var vangles = id.GetVectorAnglesInDegree();
            return Tuple.Create(iPolyline2, vangles);
        }

        /// <summary>
        /// Fills NaN vertical angles in place, treating entry i as the angle at vertex i, so the
        /// list needs one more entry than the polyline has segments. Leading NaNs take the first
        /// defined angle. Gaps between two defined angles are interpolated linearly by the length
        /// run along the segments. Trailing NaNs take the last defined angle, or 0 when no angle is
        /// defined.
        /// </summary>
        private static void ProcessPolyLines(Tuple<IPolyLine2D, IList<double>> polyline)
        {
            // Segments store only end points, so each length is measured from the previous end
            // point, which is passed by reference.
            List<double> lengths = new List<double>();
            Point currentPoint = polyline.Item1.StartPoint;
            for (int i = 0; i < polyline.Item1.Segments.Count; i++)
            {
                ISegment2D segment = polyline.Item1.Segments[i];
                lengths.Add(segment.GetLength(ref currentPoint));
                currentPoint = segment.EndPoint;
            }

            int lastDefined = -1;
            for (int i = 0; i < polyline.Item2.Count; i++)
            {
                double angle = polyline.Item2[i];
                if (!double.IsNaN(angle))
                {
                    // Example of a gap: angles [NaN, 10, NaN, NaN, 40] on unit-length segments
                    // give a span of 3 between vertices 1 and 4 and a rate of 10 per unit length,
                    // so vertices 2 and 3 get 20 and 30. Vertex 0 takes 10 from the leading-NaN
                    // branch.
                    if (lastDefined != i - 1)
                    {
                        if (lastDefined == -1)
                        {
                            for (int j = lastDefined + 1; j < i; j++)
                                polyline.Item2[j] = angle;
                        }
                        else
                        {
                            double sumSegLength = 0.0;
                            for (int j = lastDefined; j < i; j++)
                                sumSegLength += lengths[j];
                            double arcAngle = polyline.Item2[lastDefined];
                            double angleDiffer = (polyline.Item2[i] - arcAngle) / sumSegLength;
                            double angleRange = 0.0;
                            for (int j = lastDefined + 1; j < i; j++)
                            {
                                angleRange += lengths[j - 1];
                                polyline.Item2[j] = arcAngle + angleDiffer * angleRange;
                            }
                        }
                    }
                    lastDefined = i;
                }
            }

            // All entries after the last defined one are set to its value. When no entry was
            // defined, every entry is set to 0.
            double lastAngle = polyline.Item2[polyline.Item2.Count - 1];
            if (double.IsNaN(lastAngle))
            {
                lastAngle = lastDefined == -1 ? 0.0 : polyline.Item2[lastDefined];
                for (int j = lastDefined + 1; j < polyline.Item2.Count; j++)
                    polyline.Item2[j] = lastAngle;
            }
        }

        /// <summary>
        /// Turns the first discretized polygon into a polyline of straight segments through its
        /// vertices. Returns null when the input gives no shape or an empty polygon.
        /// </summary>
        public static IPolyLine2D GetTendonInputPolyLine2D(IDRModel2D model, IPrestressingTendonDataParam tendonParam, bool isSelected)
        {
            var nonComfList = new List<Type>();
            var geoms = GetTendonInputPolygon2D(model, tendonParam, isSelected, nonComfList);
            if (geoms != null)
            {
                if (geoms.Count > 0)
                {
                    var tuple = geoms.FirstOrDefault();
                    if (tuple != null)
                    {
                        if (tuple.Item1.Count > 0)
                        {
                            PolyLine2D pl = new PolyLine2D { StartPoint = tuple.Item1.FirstOrDefault() };

                            foreach (var point in tuple.Item1.Skip(1))
                            {
                                pl.Segments.Add(new LineSegment2D { EndPoint = point });
                            }
                            return pl;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses only the first owner of the tendon; with no owners nothing is added. When common
        /// reference-line data exists for the owner's shape, a region with corrected height is
        /// preferred over the owner's own region.
        /// </summary>
        internal static void AddTendonGeometry(IDRModel2D model_, ITendon2D ten_, Matrix44 pointLineTransform_,
            IDictionary<double, double> extraProperties_, double inletDist_, double outletDist_)
        {
            var owners = ten_.GetOwners(model_.Structure);
            if (owners == null || owners.Count == 0)
                return;
            MemberPart2D owner = owners.FirstOrDefault();

            IRegion2D ownerShape = owner != null ? model_.Structure.GetRegion(owner.ShapeId) : null;
            IRegion2D usedRegionShape = null;
            IList<int> newPointIndexList = null;

            Member1DCommonRefLines refData = Member3DHelper.getCommonRefData(model_.Structure, newPointIndexList);

            if (refData != null)
            {
                CommonRefLineData refLineData = refData.GetRefLineData(owner.ShapeId);
                IPolyLine2D checkGeom = ownerShape != null ? ownerShape.Outline : null;
                usedRegionShape = refLineData != null ? model_.Structure.GetRegionWithCorrectedHeight(refLineData.CorrectedRefLine, checkGeom, new Func<IList<IPolyLine2D>, IPolyLine2D, int>(ReinforcementHelper.GetShuelIndex)) : null;
            }

            Func<bool> isYscxContain = Member3DHelper.IsYscContained(model_, ten_.Element);
            AddTendonGeometryInRegion(usedRegionShape ?? ownerShape, owner, ten_, pointLineTransform_, extraProperties_, inletDist_, outletDist_, isYscxContain);
        }

        /// <summary>
        /// Forwards the tendon's own Z and Shape to AddTendonGeometryToMember.
        /// </summary>
        internal static void AddTendonGeometryInRegion(IRegion2D ownerShape, MemberPart2D owner, ITendon2D ten,
            Matrix44 pointLineTransform,
            IDictionary<double, double> extraProperties, double inletDist, double outletDist, Func<bool> isYsc)
        {
            AddTendonGeometryToMember(owner, ten, ten.Z, pointLineTransform, extraProperties, inletDist, outletDist, ten.Shape);
        }

        /// <summary>
        /// When every value in extraProperties equals 1 within 0.001, the 3D lines for all keys are
        /// collected into one Tendon3D that carries per-key cross-section data. Otherwise each
        /// key's line becomes its own Tendon3D without that data. An empty dictionary takes the
        /// first branch and adds a Tendon3D with no lines.
        /// </summary>
        internal static void AddTendonGeometryToMember(MemberPart2D owner, ITendon2D ten, double z,
            Matrix44 pointLineTransform,
            IDictionary<double, double> extraProperties, double inletDist, double outletDist, IPolyLine2D shape)
        {
            IList<IPolyLine3D> polyLines = extraProperties.Any(p => !TolerancedGeometryHelper.IsEqual(p.Value, 1d, 0.001)) ? null : new List<IPolyLine3D>();
            List<ReinforcementShapeData3D> additionalReinforcementCrossSectionals = new List<ReinforcementShapeData3D>();
            foreach (KeyValuePair<double, double> property in extraProperties)
            {
                // Each key is passed to CreatePolyline3D along with the transform and the shape,
                // giving one 3D line per key. A null line is skipped.
                IPolyLine3D aCrossSectional = ReinforcementHelper.CreatePolyline3D(pointLineTransform, shape, property.Key);
                if (aCrossSectional != null)
                {
                    if (polyLines != null)
                    {
                        polyLines.Add(aCrossSectional);
                    }
                    else
                    {
                        // The tendon itself is cast to Model2DBase to receive the 3D geometry.
                        Model2DBase model = ten as Model2DBase;
                        List<IPolyLine3D> plList = new List<IPolyLine3D>();
                        plList.Add(aCrossSectional);
                        model.AddReinforcementCrossSectional(new Tendon3D(z, plList, inletDist, outletDist));
                    }
                }

                // This second line is built from the tendon's own Shape and paired with its Z as
                // cross-section data. It is used only in the combined branch below.
                IPolyLine3D tendonLine = ReinforcementHelper.CreatePolyline3D(pointLineTransform, ten.Shape, property.Key);
                if (tendonLine != null)
                {
                    if (ten != null)
                    {
                        additionalReinforcementCrossSectionals.Add(new ReinforcementShapeData3D(ten.Z, tendonLine));
                    }
                    else
                    {
                        throw new Exception(Res.CreateReinfGeometry3DGeometryError);
                    }
                }
            }

            if (polyLines != null)
            {
                Model2DBase modelBase = ten as Model2DBase;
                Tendon3D calcestTendon = new Tendon3D(z, polyLines, inletDist, outletDist);
                calcestTendon.SetReinforcementCrossSections(additionalReinforcementCrossSectionals);

                modelBase.AddReinforcementCrossSectional(calcestTendon);
            }
        }

        /// <summary>
        /// Returns the region of the first owner's shape, or null when the tendon has no owner.
        /// </summary>
        public static IRegion2D GetTendonOwnerMemberInputShape(IDRModel2D model, ITendon2D tendon)
        {
            var owners = tendon.GetOwners(model.Structure);
            if (owners != null)
            {
                if (owners.Count > 0)
                {
                    MemberPart2D owner = owners.FirstOrDefault();
                    if (owner == null)
                        return null;
                    return model.Structure.GetRegion(owner.ShapeId);
                }
            }
            return null;
        }

        /// <summary>
        /// Picks a discretization step, starting from the default 5 degrees and tightening it for
        /// long curved segments, then discretizes the polyline. Each new point gets a vertical
        /// angle interpolated along its source segment. Returns the discretized points together
        /// with one angle per point.
        /// </summary>
        public static Tuple<IPolygon2D, IList<double>> GetDiscretizePolyLine(Tuple<IPolyLine2D, IList<double>> polyline, double angle = 5d)
        {
            double length = polyline.Item1.Length;
            Point startPoint = polyline.Item1.StartPoint;
            foreach (ISegment2D segment in polyline.Item1.Segments)
            {
                CircularArcSegment2D arc = segment as CircularArcSegment2D;
                if (arc != null)
                {
                    double arcAngle = arc.GetAngle(ref startPoint);
                    double arcLength = arc.GetLength(ref startPoint);
                    // For an arc or parabola longer than a tenth of the total length, the step
                    // becomes the curve's angle divided by the number of tenths it spans, if that
                    // is smaller. Example: a total length of 10 and an arc of length 4 and 12
                    // degrees give a ratio of 4 and a step of 3 degrees. With 60 degrees the
                    // result would be 15, so 5 is kept.
                    if (TolerancedGeometryHelper.IsGreater(arcLength, length / 10d, 1e-10))
                    {
                        double ratio = arcLength / (length / 10d);
                        angle = Math.Min(arcAngle / ratio, angle);
                    }
                }

                ParabolicArcSegment2D parabola = segment as ParabolicArcSegment2D;
                if (parabola != null)
                {
                    double arcAngle = parabola.GetAngle(ref startPoint);
                    double arcLength = parabola.GetLength(ref startPoint);
                    if (TolerancedGeometryHelper.IsGreater(arcLength, length / 10d, 1e-10))
                    {
                        double ratio = arcLength / (length / 10d);
                        angle = Math.Min(arcAngle / ratio, angle);
                    }
                }

                startPoint = segment.EndPoint;
            }

            IPolygon2D discretized = new Polygon2D();
            IList<double> vAngles = new List<double>();
            IList<int> segmentIndexes = new List<int>();
            PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator
            {
                NumberOfParts = 1,
                LengthOfSegment = double.MaxValue,
                Angle = angle
            };
            // segmentIndexes is read below as the source-segment index of each discretized point,
            // in order. The loops stop at the first larger index.
            discretizator.Discretize(polyline.Item1, ref discretized, segmentIndexes);

            Point currentPoint = polyline.Item1.StartPoint;
            int lastIndex = 0;
            double arcVAngle = polyline.Item2[0];
            vAngles.Add(arcVAngle);
            for (int i = 0; i < polyline.Item1.Segments.Count; i++)
            {
                double segmentLength = polyline.Item1.Segments[i].GetLength(ref currentPoint);
                double sumSegLength = 0d;
                Point prevPoint = currentPoint;
                // This first pass sums the chord lengths between the discretized points that lie
                // on segment i.
                for (int j = lastIndex + 1; j < segmentIndexes.Count; j++)
                {
                    if (segmentIndexes[j] > i)
                        break;
                    if (segmentIndexes[j] == i)
                    {
                        sumSegLength += (discretized[j] - prevPoint).Length;
                        prevPoint = discretized[j];
                    }
                }

                // The ratio of the chord sum to the true segment length rescales chord distances
                // so that the segment's last point gets exactly the next vertex angle. At that
                // point angleRange equals sumSegLength, and the formula reduces to arcVAngle plus
                // (arcVAngleNext − arcVAngle). A straight segment has a ratio of 1.
                double lengthRatio = sumSegLength / segmentLength;
                double arcVAngleNext = polyline.Item2[i + 1];
                double vAngleDiffer = (arcVAngleNext - arcVAngle) / segmentLength;
                double angleRange = 0d;
                prevPoint = currentPoint;
                for (int j = lastIndex + 1; j < segmentIndexes.Count; j++)
                {
                    if (segmentIndexes[j] > i)
                        break;
                    if (segmentIndexes[j] == i)
                    {
                        angleRange += (discretized[j] - prevPoint).Length;
                        double segmAngle = vAngleDiffer * angleRange / lengthRatio + arcVAngle;
                        // A point already given an angle is not added again; only points beyond
                        // the current list end are added, which keeps one angle per discretized
                        // point.
                        if (j > vAngles.Count - 1)
                            vAngles.Add(segmAngle);
                        prevPoint = discretized[j];
                        lastIndex = j;
                    }
                }

                currentPoint = polyline.Item1.Segments[i].EndPoint;
                arcVAngle = arcVAngleNext;
            }

            return Tuple.Create<IPolygon2D, IList<double>>(discretized, vAngles);
        }

        /// <summary>
        /// Returns null when there are no regions. Otherwise it builds a polyline from the points
        /// and splits it among the regions.
        /// </summary>
        internal static IList<Tuple<IPolyLine2D, IList<double>>> DiscretizeTendonsInRegions(IList<IRegion2D> polylineRegions, IEnumerable<Point> polyPoints, IEnumerable<double> polyVAngles)
        {
            if (polylineRegions == null || polylineRegions.Count == 0)
                return null;
            IPolyLine2D polyLine = ReinforcementHelper.CreatePolyLine(polyPoints);
            return DiscretizeTendonPolyLines(polylineRegions, polyLine, polyVAngles.ToList());
        }

        /// <summary>
        /// Splits the polyline into straight-segment pieces that lie in the regions and gives each
        /// piece one vertical angle per vertex. Angles at original vertices are copied; all others
        /// are interpolated by distance along the original polyline.
        /// </summary>
        internal static IList<Tuple<IPolyLine2D, IList<double>>> DiscretizeTendonPolyLines(IList<IRegion2D> polylineRegions, IPolyLine2D polyLine, IList<double> vAngles)
        {
            List<IPolyLine2D> parts = new List<IPolyLine2D>();
            List<double> partStartDistances = new List<double>();
            // Each entry holds an original vertex, its distance from the start along the polyline,
            // and its index into vAngles.
            List<Tuple<Point, double, int>> vertices = new List<Tuple<Point, double, int>>();
            vertices.Add(Tuple.Create(polyLine.StartPoint, 0d, 0));
            double distance = 0d;
            Point currentPoint = polyLine.StartPoint;
            for (int i = 0; i < polyLine.Segments.Count; i++)
            {
                distance += polyLine.Segments[i].GetLength(ref currentPoint);
                vertices.Add(Tuple.Create(polyLine.Segments[i].EndPoint, distance, i + 1));
                currentPoint = polyLine.Segments[i].EndPoint;
            }

            foreach (IRegion2D region in polylineRegions)
            {
                // Connection segments that meet within 1e-6 are chained into one piece. A gap
                // closes the current piece, and the next connection starts a new one. Pieces are
                // built region by region, in region order.
                List<ConnectionLineSegment> connections = ReinforcementHelper.GetConnectionLineSegments(region, null, polyLine);
                if (connections != null && connections.Count > 0)
                {
                    PolyLine2D part = new PolyLine2D();
                    foreach (ConnectionLineSegment connection in connections)
                    {
                        if (part.Segments.Count > 0)
                        {
                            if (TolerancedGeometryHelper.IsZero(GeometryHelper.Distance(part.Segments.LastOrDefault().EndPoint, connection.StartPoint), 1e-06))
                            {
                                part.Segments.Add(new LineSegment2D { EndPoint = connection.EndPoint });
                            }
                            else
                            {
                                parts.Add(part);
                                part = new PolyLine2D();
                            }
                        }

                        if (part.Segments.Count == 0)
                        {
                            part.StartPoint = connection.StartPoint;
                            part.Segments.Add(new LineSegment2D { EndPoint = connection.EndPoint });
                            // A start distance is recorded only when a piece gets its first
                            // segment, and pieces are stored only when they are non-empty, so
                            // partStartDistances stays aligned with parts by index.
                            double startDistance = GeometryHelper.GetLengthToPoint(polyLine, connection.StartPoint, 0.0001);
                            partStartDistances.Add(startDistance);
                        }
                    }

                    if (part.Segments.Count > 0)
                        parts.Add(part);
                }
            }

            List<Tuple<IPolyLine2D, IList<double>>> result = new List<Tuple<IPolyLine2D, IList<double>>>();
            for (int i = 0; i < parts.Count; i++)
            {
                double partDistance = partStartDistances[i];
                List<double> partVAngles = new List<double>();
                Point targetPoint = parts[i].StartPoint;
                // Vertex matching uses a 1e-6 tolerance. A point between vertices, such as a
                // crossing of a region boundary, gets an interpolated angle instead.
                Tuple<Point, double, int> vertex = vertices.Find(v => TolerancedGeometryHelper.IsEqual(v.Item1, targetPoint, 1e-06));
                if (vertex != null)
                {
                    partVAngles.Add(vAngles[vertex.Item3]);
                }
                else
                {
                    partVAngles.Add(InterpolateVAngle(partDistance, vertices, vAngles));
                }

                for (int j = 0; j < parts[i].Segments.Count; j++)
                {
                    Point segmentEnd = parts[i].Segments[j].EndPoint;
                    partDistance += parts[i].Segments[j].GetLength(ref targetPoint);
                    vertex = vertices.Find(v => TolerancedGeometryHelper.IsEqual(v.Item1, segmentEnd, 1e-06));
                    if (vertex != null)
                    {
                        partVAngles.Add(vAngles[vertex.Item3]);
                    }
                    else
                    {
                        partVAngles.Add(InterpolateVAngle(partDistance, vertices, vAngles));
                    }
                    targetPoint = segmentEnd;
                }

                result.Add(Tuple.Create<IPolyLine2D, IList<double>>(parts[i], partVAngles));
            }
            return result;
        }

        /// <summary>
        /// Interpolates linearly between the nearest vertices before and after the distance.
        /// Example: vertices at 2 with 10 degrees and at 6 with 30 degrees give 15 degrees at
        /// distance 3. Last and First throw when no vertex lies at or before, or at or after, the
        /// distance.
        /// </summary>
        private static double InterpolateVAngle(double targetValue, List<Tuple<Point, double, int>> vertices, IList<double> vAngles)
        {
            Tuple<Point, double, int> before = vertices.Last(v => v.Item2 <= targetValue);
            Tuple<Point, double, int> after = vertices.First(v => v.Item2 >= targetValue);
            double startAngle = vAngles[before.Item3];
            double endAngle = vAngles[after.Item3];
            double ratio = (targetValue - before.Item2) / (after.Item2 - before.Item2);
            return startAngle + ratio * (endAngle - startAngle);
        }

        /// <summary>
        /// Moves the start of the piece forward until an anchor plate of the given width, centred
        /// on the line and perpendicular to it, has both ends inside the regions. For each segment
        /// it tests the two plate ends at the segment start and returns true if both are inside.
        /// Otherwise, rays along the tangent from the plate ends locate boundary crossings, and
        /// these are projected back onto the segment. The smaller of the two parameters becomes the
        /// new start, earlier segments are removed, and the first angle is interpolated. It returns
        /// whether any trim was made, and the piece and its angles change in place.
        /// </summary>
        private static bool isCenterTendonPolylines(IList<IRegion2D> polylineRegions, Tuple<IPolyLine2D, IList<double>> geom, double plateWidth)
        {
            PointInsideRegion2D insideRegion = new PointInsideRegion2D(polylineRegions);
            IntersectionLocator2D locator = new IntersectionLocator2D();
            bool moved = false;
            Point startPoint = geom.Item1.StartPoint;
            for (int i = 0; i < geom.Item1.Segments.Count; i++)
            {
                ISegment2D segment = geom.Item1.Segments[i];
                Vector tangent = segment.GetTangent(ref startPoint, 0d);
                Vector normal = GeometryHelper.GetNormal(tangent);
                Point upperPoint = startPoint + normal * plateWidth / 2d;
                Point lowerPoint = startPoint - normal * plateWidth / 2d;
                bool upperInside = insideRegion.IsInside(ref upperPoint, 1e-06);
                bool lowerInside = insideRegion.IsInside(ref lowerPoint, 1e-06);
                if (upperInside & lowerInside)
                    return true;

                List<IntersectionData> upperIntersections = locator.FindIntersections(polylineRegions, ref upperPoint, ref tangent);
                double upperParam = double.PositiveInfinity;
                foreach (IntersectionData intersection in upperIntersections)
                {
                    // Only crossings with a ray parameter strictly between 0 and 1 count. Each one
                    // is mapped to a segment parameter by a search along the normal, and the
                    // smallest is kept.
                    if (TolerancedGeometryHelper.IsGreater(intersection.Parameter, 0d, 1e-10) && TolerancedGeometryHelper.IsLess(intersection.Parameter, 1d, 1e-10))
                    {
                        Point crossing = intersection.Point;
                        List<IntersectionData> onSegment = locator.FindSegmentIntersections(ref startPoint, segment, ref crossing, ref normal);
                        if (onSegment.Count > 0)
                            upperParam = Math.Min(upperParam, onSegment[0].SegmentParameter);
                    }
                }

                // If there is no crossing and this plate end lies outside the regions, the segment
                // offers no position and the search moves on. If the end lies inside, it counts as
                // reaching the segment's far end, at parameter 1.
                if (double.IsPositiveInfinity(upperParam))
                {
                    if (!upperInside)
                    {
                        startPoint = segment.EndPoint;
                        continue;
                    }
                    upperParam = 1d;
                }

                List<IntersectionData> lowerIntersections = locator.FindIntersections(polylineRegions, ref lowerPoint, ref tangent);
                double lowerParam = double.PositiveInfinity;
                foreach (IntersectionData intersection in lowerIntersections)
                {
                    if (TolerancedGeometryHelper.IsGreater(intersection.Parameter, 0d, 1e-10))
                    {
                        if (TolerancedGeometryHelper.IsLess(intersection.Parameter, 1d, 1e-10))
                        {
                            Point crossing = intersection.Point;
                            List<IntersectionData> onSegment = locator.FindSegmentIntersections(ref startPoint, segment, ref crossing, ref normal);
                            if (onSegment.Count > 0)
                                lowerParam = Math.Min(lowerParam, onSegment[0].SegmentParameter);
                        }
                    }
                }

                if (double.IsPositiveInfinity(lowerParam))
                {
                    if (!lowerInside)
                    {
                        startPoint = segment.EndPoint;
                        continue;
                    }
                    lowerParam = 1d;
                }

                double param = Math.Min(upperParam, lowerParam);
                for (int j = 0; j < i; j++)
                {
                    geom.Item1.StartPoint = geom.Item1.Segments[0].EndPoint;
                    geom.Item1.Segments.RemoveAt(0);
                    geom.Item2.RemoveAt(0);
                }

                startPoint = geom.Item1.StartPoint;
                geom.Item1.StartPoint = geom.Item1.Segments[0].GetPoint(ref startPoint, param);
                IList<double> vAngles = geom.Item2;
                // Example: angles of 10 and 20 at the segment ends and a parameter of 0.4 give a
                // new start angle of 14.
                vAngles[0] = vAngles[0] + (geom.Item2[1] - geom.Item2[0]) * param;
                moved = true;
                startPoint = geom.Item1.StartPoint;
                // The trimmed segment, now the first one, is checked again from the new start.
                i = -1;
            }
            return moved;
        }

        /// <summary>
        /// Mirrors the start check for the end of the piece. It walks the segments from last to
        /// first, tests the plate ends at each segment's end point with the tangent reversed, and
        /// trims later segments and the end of the current one. It returns true as soon as both
        /// ends fit, and otherwise returns whether any trim was made.
        /// </summary>
        private static bool isCenterTendonPolylinesReverse(IList<IRegion2D> polylineRegions, Tuple<IPolyLine2D, IList<double>> geom, double plateWidth)
        {
            PointInsideRegion2D insideRegion = new PointInsideRegion2D(polylineRegions);
            IntersectionLocator2D locator = new IntersectionLocator2D();
            bool moved = false;
            int segmentCount = geom.Item1.Segments.Count;
            Point startPoint = segmentCount == 1 ? geom.Item1.StartPoint : geom.Item1.Segments[segmentCount - 2].EndPoint;
            for (int i = segmentCount - 1; i >= 0; i--)
            {
                // Segments store only end points, so the start of segment i is the end of segment
                // i − 1, or the polyline start for the first segment.
                startPoint = i == 0 ? geom.Item1.StartPoint : geom.Item1.Segments[i - 1].EndPoint;
                ISegment2D segment = geom.Item1.Segments[i];
                Vector tangent = segment.GetTangent(ref startPoint, 1d) * -1d;
                Vector normal = GeometryHelper.GetNormal(tangent);
                Point upperPoint = segment.EndPoint + normal * plateWidth / 2d;
                Point lowerPoint = segment.EndPoint - normal * plateWidth / 2d;
                bool upperInside = insideRegion.IsInside(ref upperPoint, 1e-06);
                bool lowerInside = insideRegion.IsInside(ref lowerPoint, 1e-06);
                if (upperInside & lowerInside)
                    return true;

                List<IntersectionData> upperIntersections = locator.FindIntersections(polylineRegions, ref upperPoint, ref tangent);
                double upperParam = double.PositiveInfinity;
                foreach (IntersectionData intersection in upperIntersections)
                {
                    if (TolerancedGeometryHelper.IsGreater(intersection.Parameter, 0d, 1e-10))
                    {
                        if (TolerancedGeometryHelper.IsLess(intersection.Parameter, 1d, 1e-10))
                        {
                            Point crossing = intersection.Point;
                            List<IntersectionData> onSegment = locator.FindSegmentIntersections(ref startPoint, segment, ref crossing, ref normal);
                            if (onSegment.Count > 0)
                                upperParam = Math.Min(upperParam, onSegment[0].SegmentParameter);
                        }
                    }
                }

                if (double.IsPositiveInfinity(upperParam))
                {
                    if (!upperInside)
                    {
                        startPoint = segment.EndPoint;
                        continue;
                    }
                    // If there is no crossing and this plate end lies inside, it counts as
                    // parameter 0. That is the segment's start, which is the far end when walking
                    // backwards.
                    upperParam = 0d;
                }

                List<IntersectionData> lowerIntersections = locator.FindIntersections(polylineRegions, ref lowerPoint, ref tangent);
                double lowerParam = double.PositiveInfinity;
                foreach (IntersectionData intersection in lowerIntersections)
                {
                    if (TolerancedGeometryHelper.IsGreater(intersection.Parameter, 0d, 1e-10))
                    {
                        if (TolerancedGeometryHelper.IsLess(intersection.Parameter, 1d, 1e-10))
                        {
                            Point crossing = intersection.Point;
                            List<IntersectionData> onSegment = locator.FindSegmentIntersections(ref startPoint, segment, ref crossing, ref normal);
                            if (onSegment.Count > 0)
                                lowerParam = Math.Min(lowerParam, onSegment[0].SegmentParameter);
                        }
                    }
                }

                if (double.IsPositiveInfinity(lowerParam))
                {
                    if (!lowerInside)
                    {
                        startPoint = segment.EndPoint;
                        continue;
                    }
                    lowerParam = 0d;
                }

                // This picks the larger parameter, the crossing nearer the segment end: 0.3 and
                // 0.6 give 1 − min(0.7, 0.4) = 0.6.
                double param = 1d - Math.Min(1d - upperParam, 1d - lowerParam);
                for (int j = geom.Item1.Segments.Count - 1; j > i; j--)
                {
                    geom.Item1.Segments.RemoveAt(j);
                    // Removing segment j also removes angle j + 1, its end-vertex angle, so the
                    // list keeps one more angle than there are segments.
                    geom.Item2.RemoveAt(j + 1);
                }

                geom.Item1.Segments[i].EndPoint = geom.Item1.Segments[i].GetPoint(ref startPoint, param);
                // The end angle is interpolated at the same parameter: angles of 10 and 20 with a
                // parameter of 0.6 give 16.
                geom.Item2[i + 1] = geom.Item2[i] + (geom.Item2[i + 1] - geom.Item2[i]) * param;
                moved = true;
                // Cancels the loop's decrement, so the trimmed segment is tested again from its
                // new end.
                i++;
            }
            return moved;
        }
    }
}

/*
 * Offers static helpers that move, rotate and look up the geometry of members and 1D elements in a
 * structural model. The largest of them, CopyAndMove, takes a member's base curve, computes the
 * eccentricity offset of each point in its segment's local frame, and then shifts the points and
 * the segments' reference points by those offsets. The TransformToPrinciple overloads rotate a
 * local (y, z) pair by the cross-section angle. TransformToPrincipleLocal rotates the pair by a
 * given alpha. The remaining methods check materials, read a stored version string and map each
 * segment to its polyline.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;

namespace StructuralModelTools
{
    public static partial class StructuralModelOperations
    {
        private static IPolygon2D DiscretizeRegion(IRegion2D region)
        {
            // Settings are 5 points per infinitesimal length, no practical cap on the length of a
            // curve piece (double.MaxValue), and the region's own vertices kept in the resulting
            // polygon.
            GeomTools2D.DiscretizationParam discretization = GeomTools2D.DiscretizationParam.Create();
            discretization.QtyPointsForInfinitesimalLength = 5.0;
            discretization.MaxLengthOfCurveInPolygon = double.MaxValue;
            discretization.KeepInputVertexes = true;
            return region.DiscretizeRegion(discretization);
        }

        public static bool CheckMaterialEC(IStructuralModel structuralModel)
        {
            // Returns false as soon as any 1D element's first cross-section component uses SIA
            // concrete or MaterialGeneral, and true otherwise, including when the model has no 1D
            // elements.
            foreach (IElement1D item in structuralModel.Model.GetContainer<IElement1D>())
            {
                // Only component 0 is inspected, so each cross-section must have at least one
                // component.
                IMaterial material = item.Crosssection.Components.Items[0].Material;
                if (material is IMatConcreteSIA)
                {
                    return false;
                }
                if (material is MaterialGeneral)
                {
                    return false;
                }
            }
            return true;
        }

        public static string GetVersionOriginalData(IStructuralModel structuralModel)
        {
            IDictionary<string, object> data = structuralModel.Model.GetData();
            // Returns an empty string when the key is absent or the stored origin has a null
            // Version.
            if (data.TryGetValue(AnalysisModelCreator.DataKeys.VersionIS, out var value))
            {
                return (value as IStructuralModelOrigin).Version ?? string.Empty;
            }
            return string.Empty;
        }

        public static IPolyLine3D CopyAndMove(IMember1D member)
        {
            // The curve is edited in place below, so the points and segment transformations of the
            // returned object are changed.
            IPolyLine3D curve = member.BaseLine.GetCurve();
            foreach (ISegment3D segment in curve.GetSegments())
            {
                // Segments whose transformation is a CoordSystemByPoint get a fresh
                // CoordSystemByPoint built from a new Point3D and the same X vector, so the
                // reference point moved later belongs to that new instance.
                ICoordSystem coordSystem = (segment as Segment3D).Transformation;
                if (coordSystem != null && coordSystem.GetType() == typeof(CoordSystemByPoint))
                {
                    CoordSystemByPoint coordSystemByPoint = coordSystem as CoordSystemByPoint;
                    Point3D pointRef = new Point3D(coordSystemByPoint.Point);
                    (segment as Segment3D).Transformation = new CoordSystemByPoint(pointRef, coordSystemByPoint.XVector);
                }
            }
            IList<IPoint3D> points = curve.GetAllPoints();
            // The torsional eccentricity is read from the first element only and applied to every
            // segment.
            double tor = member.GetElement1Ds()[0].EccentricityTor;
            int segmentIndex = 0;
            IDictionary<ISegment3D, IElement1D> elementBySegment = new Dictionary<ISegment3D, IElement1D>();
            // Element i is paired with segment i, so the curve needs at least as many segments as
            // the member has elements.
            foreach (IElement1D element in member.GetElement1Ds())
            {
                elementBySegment.Add(curve.GetSegmentByIndex(segmentIndex), element);
                segmentIndex++;
            }
            IDictionary<ISegment3D, IPoint3D> offsetBySegment = new Dictionary<ISegment3D, IPoint3D>();
            IDictionary<IPoint3D, IPoint3D> offsetByPoint = new Dictionary<IPoint3D, IPoint3D>();
            foreach (IPoint3D point in points)
            {
                double parameter = 0.0;
                // Points whose parameter cannot be found within the 0.001 tolerance are skipped
                // and stay where they are.
                if (!curve.TryGetParameterFromCurvilinearLength(point, out parameter, 0.001))
                {
                    continue;
                }
                double relativeParameter = 0.0;
                int index = 0;
                ISegment3D segmentByParameter = curve.GetSegmentByParameter(parameter, out relativeParameter, out index);
                if (segmentByParameter == null)
                {
                    continue;
                }
                IElement1D element = elementBySegment[segmentByParameter];
                // The eccentricity is interpolated linearly along the segment, for example Min 10,
                // Max 30 and relativeParameter 0.25 give 10 + 20 * 0.25 = 15.
                double eccentricityY = element.MinimumEccentricityY + (element.MaximumEccentricityY - element.MinimumEccentricityY) * relativeParameter;
                double eccentricityZ = element.MinimumEccentricityZ + (element.MaximumEccentricityZ - element.MinimumEccentricityZ) * relativeParameter;
                IMatrix44 localFrame = segmentByParameter.GetTransformation(relativeParameter);
                // Clearing the translation leaves only the rotation, so the offset is turned into
                // global axes without being shifted by the segment's position.
                localFrame.SetTranslation(Point3D.Create(0.0, 0.0, 0.0));
                // The frame is turned about its own X axis by the torsional eccentricity before
                // the (0, ey, ez) offset is mapped to global.
                localFrame.Rotate(tor, localFrame.AxisX);
                IPoint3D localOffset = Point3D.Create(0.0, eccentricityY, eccentricityZ);
                IPoint3D offset = localFrame.TransformToGlobal(localOffset);
                offsetByPoint.Add(point, offset);
                // Only the first offset found for a segment is kept and is later applied to that
                // segment's reference point.
                if (!offsetBySegment.ContainsKey(segmentByParameter))
                {
                    offsetBySegment.Add(segmentByParameter, offset);
                }
            }
            // Every offset is computed before any geometry is moved, so each offset uses the
            // curve's unmoved frames.
            foreach (KeyValuePair<ISegment3D, IPoint3D> segmentOffset in offsetBySegment)
            {
                ICoordSystem coordSystem = (segmentOffset.Key as Segment3D).Transformation;
                if (coordSystem != null && coordSystem.GetType() == typeof(CoordSystemByPoint))
                {
                    IPoint3D offset = segmentOffset.Value;
                    CoordSystemByPoint coordSystemByPoint = coordSystem as CoordSystemByPoint;
                    // pointX, pointY and pointZ all read the same Point property, and each adds
                    // one component of the offset to it.
                    Point3D pointX = (coordSystem as CoordSystemByPoint).Point;
                    pointX.VectorX = pointX.VectorX + offset.VectorX;
                    Point3D pointY = coordSystemByPoint.Point;
                    pointY.VectorY = pointY.VectorY + offset.VectorY;
                    Point3D pointZ = coordSystemByPoint.Point;
                    pointZ.VectorZ = pointZ.VectorZ + offset.VectorZ;
                }
            }
            foreach (IPoint3D point in points)
            {
                // Points skipped while the offsets were computed are left unmoved.
                if (offsetByPoint.ContainsKey(point))
                {
                    IPoint3D offset = offsetByPoint[point];
                    point.VectorX = point.VectorX + offset.VectorX;
                    point.VectorY = point.VectorY + offset.VectorY;
                    point.VectorZ = point.VectorZ + offset.VectorZ;
                }
            }
            return curve;
        }

        /// <summary>
        /// Transforms the valY and valZ values into the principal axes of the element's cross-section.
        /// </summary>
        /// <param name="valY">The Y value to be transformed.</param>
        /// <param name="valZ">The Z value to be transformed.</param>
        /// <param name="y">The transformed Y value.</param>
        /// <param name="z">The transformed Z value.</param>
        /// <param name="element">The element on which the transformation is based.</param>
        public static void TransformToPrinciple(double valY, double valZ, out double y, out double z, IElement1D element)
        {
            y = valY;
            z = valZ;
            // A null element leaves the output equal to the input.
            if (element == null)
            {
                return;
            }
            ICrossSection crosssection = element.Crosssection;
            // The section's principal-axis angle is Ea plus AlphaY, and the pair is rotated by
            // minus that angle.
            double angle = crosssection.Ea.Value + crosssection.AlphaY;
            // Angles within 1e-6 of zero leave the values unchanged.
            if (!GeometryTools.IsEqual(angle, 0.0, 1E-06))
            {
                double cos = Math.Cos(-angle);
                double sin = Math.Sin(-angle);
                // Worked example with angle = π/2 and (y, z) = (1, 0): cos = 0 and sin = -1, which
                // gives z = 1 and y = 0.
                z = valZ * cos - valY * sin;
                y = valZ * sin + valY * cos;
            }
        }

        /// <summary>
        /// Transforms the values of <paramref name="valY"/> and <paramref name="valZ"/> to their respective local values.
        /// </summary>
        /// <param name="valY">The input Y value.</param>
        /// <param name="valZ">The input Z value.</param>
        /// <param name="y">The transformed Y value.</param>
        /// <param name="z">The transformed Z value.</param>
        /// <param name="element">The element used for the transformation.</param>
        /// <param name="alpha">The alpha value used for the transformation.</param>
        public static void TransformToPrincipleLocal(double valY, double valZ, out double y, out double z, IElement1D element, double alpha)
        {
            y = valY;
            z = valZ;
            // The element is only checked for null, and an alpha within 0.001 of zero leaves the
            // values unchanged.
            if (element != null && !GeometryTools.IsEqual(alpha, 0.0, 0.001))
            {
                Matrix44 matrix = Matrix44.Create();
                matrix.SetIdentity();
                // An identity matrix rotated about its X axis turns the (0, y, z) vector in the YZ
                // plane, while X stays 0.
                matrix.Rotate(alpha, matrix.AxisX);
                Vector3D rotated = matrix.TransformToGlobal(new Vector3D(0.0, valY, valZ));
                y = rotated.VectorY;
                z = rotated.VectorZ;
            }
        }

        /// <summary>
        /// Transforms the given valY and valZ values to principle coordinates based on the specified element, relative position, etc.
        /// </summary>
        /// <param name="valY">The value of Y.</param>
        /// <param name="valZ">The value of Z.</param>
        /// <param name="y">The transformed value of Y.</param>
        /// <param name="z">The transformed value of Z.</param>
        /// <param name="element">The element used for transformation.</param>
        /// <param name="relPos">The relative position used for transformation.</param>
        public static void TransformToPrinciple(double valY, double valZ, out double y, out double z, IElement1D element, double relPos)
        {
            y = valY;
            z = valZ;
            if (element == null)
            {
                return;
            }
            ICrossSection crossSection = null;
            // For a tapered element, where the next section is a different non-null instance, the
            // section is interpolated at relPos. Otherwise the start section is used.
            crossSection = ((element.Crosssection != element.NextCrosssection && element.NextCrosssection != null) ? CrossSectionTapered.GetInterpolatedCrossSection(element.Crosssection, element.NextCrosssection, withSecD: true, relPos) : element.Crosssection);
            if (crossSection != null)
            {
                // The rotation is the same as in the element overload, but it uses the section
                // valid at relPos.
                double angle = crossSection.Ea.Value + crossSection.AlphaY;
                if (!GeometryTools.IsEqual(angle, 0.0, 1E-06))
                {
                    double cos = Math.Cos(-angle);
                    double sin = Math.Sin(-angle);
                    z = valZ * cos - valY * sin;
                    y = valZ * sin + valY * cos;
                }
            }
        }

        /// <summary>
        /// Transforms the values of valY and valZ to principle coordinates using the provided ICrossSection object.
        /// </summary>
        /// <param name="valY">The value of valY to be transformed.</param>
        /// <param name="valZ">The value of valZ to be transformed.</param>
        /// <param name="y">The transformed value of valY.</param>
        /// <param name="z">The transformed value of valZ.</param>
        /// <param name="css">The ICrossSection object used for the transformation.</param>
        public static void TransformToPrinciple(double valY, double valZ, out double y, out double z, ICrossSection css)
        {
            y = valY;
            z = valZ;
            // A null section returns the inputs unchanged.
            if (css == null)
            {
                return;
            }
            // This is the same minus (Ea + AlphaY) rotation as the element overloads, applied
            // directly to the given section.
            double angle = css.Ea.Value + css.AlphaY;
            if (!GeometryTools.IsEqual(angle, 0.0, 1E-06))
            {
                double cos = Math.Cos(-angle);
                double sin = Math.Sin(-angle);
                z = valZ * cos - valY * sin;
                y = valZ * sin + valY * cos;
            }
        }

        /// <summary>
        /// Transform relative coordinate to local coordinate
        /// </summary>
        public static IPoint3D TransformRelativeToLocal(IPoint3D globalPoint, IElement1D elem, double relPosX)
        {
            // The element's frame at relPosX loses its translation, so the point is only rotated
            // into local axes and behaves like a direction or offset.
            IMatrix44 matrix3D = elem.GetMatrix3D(relPosX);
            matrix3D.SetTranslation(Point3D.Create(0.0, 0.0, 0.0));
            return matrix3D.TransformToLocal(globalPoint);
        }

        /// <summary>
        /// This is the inverse of TransformRelativeToLocal. It rotates a local vector at relPosX
        /// back into global axes, ignoring the element's position.
        /// </summary>
        public static IPoint3D TransformRelativeToGlobal(IPoint3D globalPoint, IElement1D elem, double relPosX)
        {
            IMatrix44 matrix3D = elem.GetMatrix3D(relPosX);
            matrix3D.SetTranslation(Point3D.Create(0.0, 0.0, 0.0));
            return matrix3D.TransformToGlobal(globalPoint);
        }

        /// <summary>
        /// Gets the map segments 3D.
        /// </summary>
        /// <param name="structuralModel">The structural model.</param>
        public static IDictionary<ISegment3D, IPolyLine3D> GetMapSegments3D(IStructuralModel structuralModel)
        {
            // Each segment is mapped to the polyline that contains it. An empty container gives an
            // empty map.
            IDictionary<ISegment3D, IPolyLine3D> polylineBySegment = new Dictionary<ISegment3D, IPolyLine3D>();
            foreach (IPolyLine3D polyline in structuralModel.Model.GetContainer<IPolyLine3D>().Items.Values)
            {
                foreach (ISegment3D segment in ((ICurve3D)polyline).GetSegments())
                {
                    // Dictionary.Add throws if the same segment key occurs in two polylines.
                    polylineBySegment.Add(segment, polyline);
                }
            }
            return polylineBySegment;
        }
    }
}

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
            GeomTools2D.DiscretizationParam discretizationParamForSVS2 = GeomTools2D.DiscretizationParam.Create();
            discretizationParamForSVS2.QtyPointsForInfinitesimalLength = 5.0;
            // With no length limit, curves are not split by length.
            discretizationParamForSVS2.MaxLengthOfCurveInPolygon = double.MaxValue;
            discretizationParamForSVS2.KeepInputVertexes = true;
            GeomTools2D.DiscretizationParam param = discretizationParamForSVS2;
            return region.DiscretizeRegion(param);
        }

        public static bool CheckMaterialEC(IStructuralModel structuralModel)
        {
            foreach (IElement1D item in structuralModel.Model.GetContainer<IElement1D>())
            {
                // Only the material of the first cross-section component is checked.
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
            // A model with no 1D elements passes.
            return true;
        }

        public static string GetVersionOriginalData(IStructuralModel structuralModel)
        {
            IDictionary<string, object> data = structuralModel.Model.GetData();
            if (data.TryGetValue(AnalysisModelCreator.DataKeys.VersionIS, out var value))
            {
                // The stored value must be an IStructuralModelOrigin; a null version gives an
                // empty string.
                return (value as IStructuralModelOrigin).Version ?? string.Empty;
            }
            return string.Empty;
        }

        public static IPolyLine3D CopyAndMove(IMember1D member)
        {
            IPolyLine3D curve = member.BaseLine.GetCurve();
            foreach (ISegment3D item in curve.GetSegments())
            {
                // Build a new reference point and system, so the shift applied to the reference
                // point further down lands on that new point and not on the one the old system
                // held.
                ICoordSystem coordSystem = (item as Segment3D).Transformation;
                // The exact type is compared, so subclasses of CoordSystemByPoint are left
                // untouched.
                if (coordSystem != null && coordSystem.GetType() == typeof(CoordSystemByPoint))
                {
                    CoordSystemByPoint coordSystemByPoint = coordSystem as CoordSystemByPoint;
                    Point3D pointRef = new Point3D(coordSystemByPoint.Point);
                    (item as Segment3D).Transformation = new CoordSystemByPoint(pointRef, coordSystemByPoint.XVector);
                }
            }
            IList<IPoint3D> list = curve.GetAllPoints();
            // The torsional eccentricity of the first element is applied to every point of the
            // member.
            double tor = member.GetElement1Ds()[0].EccentricityTor;
            int num = 0;
            // Element i is paired with segment i by position, so the element order must follow the
            // segment order; a repeated segment makes Add throw.
            IDictionary<ISegment3D, IElement1D> dictionary = new Dictionary<ISegment3D, IElement1D>();
            foreach (IElement1D item2 in member.GetElement1Ds())
            {
                dictionary.Add(curve.GetSegmentByIndex(num), item2);
                num++;
            }
            IDictionary<ISegment3D, IPoint3D> dictionary2 = new Dictionary<ISegment3D, IPoint3D>();
            IDictionary<IPoint3D, IPoint3D> dictionary3 = new Dictionary<IPoint3D, IPoint3D>();
            foreach (IPoint3D item3 in list)
            {
                double parameter = 0.0;
                // Points whose parameter is not found within 0.001 get no entry and keep their
                // position.
                if (!curve.TryGetParameterFromCurvilinearLength(item3, out parameter, 0.001))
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
                IElement1D iElement1D2 = dictionary[segmentByParameter];
                // Eccentricities vary linearly along the segment, e.g. min 0.1, max 0.3 at
                // relative 0.25 gives 0.15.
                double eccentricityY = iElement1D2.MinimumEccentricityY + (iElement1D2.MaximumEccentricityY - iElement1D2.MinimumEccentricityY) * relativeParameter;
                double eccentricityZ = iElement1D2.MinimumEccentricityZ + (iElement1D2.MaximumEccentricityZ - iElement1D2.MinimumEccentricityZ) * relativeParameter;
                IMatrix44 iMatrix = segmentByParameter.GetTransformation(relativeParameter);
                // The translation is cleared so the matrix only rotates; the eccentricity is an
                // offset, not a position.
                iMatrix.SetTranslation(Point3D.Create(0.0, 0.0, 0.0));
                // The local frame is turned about its own x axis by the torsional eccentricity
                // before the offset is applied.
                iMatrix.Rotate(tor, iMatrix.AxisX);
                IPoint3D iPoint3D2 = Point3D.Create(0.0, eccentricityY, eccentricityZ);
                IPoint3D val = iMatrix.TransformToGlobal(iPoint3D2);
                // Each point must occur only once in the list, or Add throws.
                dictionary3.Add(item3, val);
                // A segment takes the offset of the first of its points that is found along the
                // curve.
                if (!dictionary2.ContainsKey(segmentByParameter))
                {
                    dictionary2.Add(segmentByParameter, val);
                }
            }
            // Each segment's reference point moves by the same offset as its first point, so the
            // orientation frame follows the shifted geometry.
            foreach (KeyValuePair<ISegment3D, IPoint3D> item4 in dictionary2)
            {
                ICoordSystem coordSystem2 = (item4.Key as Segment3D).Transformation;
                if (coordSystem2 != null && coordSystem2.GetType() == typeof(CoordSystemByPoint))
                {
                    IPoint3D val2 = item4.Value;
                    CoordSystemByPoint coordSystemByPoint2 = coordSystem2 as CoordSystemByPoint;
                    // pointX, pointY and pointZ are one object; each line shifts one coordinate of
                    // it.
                    Point3D pointX = (coordSystem2 as CoordSystemByPoint).Point;
                    pointX.VectorX = pointX.VectorX + val2.VectorX;
                    Point3D pointY = coordSystemByPoint2.Point;
                    pointY.VectorY = pointY.VectorY + val2.VectorY;
                    Point3D pointZ = coordSystemByPoint2.Point;
                    pointZ.VectorZ = pointZ.VectorZ + val2.VectorZ;
                }
            }
            // Points are moved only after every offset is computed, so all parameter lookups above
            // run on the unshifted curve.
            foreach (IPoint3D item5 in list)
            {
                if (dictionary3.ContainsKey(item5))
                {
                    IPoint3D val3 = dictionary3[item5];
                    item5.VectorX = item5.VectorX + val3.VectorX;
                    item5.VectorY = item5.VectorY + val3.VectorY;
                    item5.VectorZ = item5.VectorZ + val3.VectorZ;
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
            if (element == null)
            {
                return;
            }
            ICrossSection crosssection = element.Crosssection;
            // The principal angle is the sum of Ea and AlphaY; the values are rotated by its
            // negative.
            double num = crosssection.Ea.Value + crosssection.AlphaY;
            // Angles within 1e-6 of zero leave the values unchanged.
            if (!GeometryTools.IsEqual(num, 0.0, 1E-06))
            {
                double x = Math.Cos(-num);
                double x2 = Math.Sin(-num);
                // Example: angle pi/2 with (valY, valZ) = (1, 0) gives y = 0, z = 1.
                z = valZ * x - valY * x2;
                y = valZ * x2 + valY * x;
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
            // The angle comes from alpha, not the cross-section, and is ignored within 0.001 of
            // zero; a null element also leaves the values unchanged.
            if (element != null && !GeometryTools.IsEqual(alpha, 0.0, 0.001))
            {
                Matrix44 matrix = Matrix44.Create();
                matrix.SetIdentity();
                matrix.Rotate(alpha, matrix.AxisX);
                // The vector is rotated about the x axis, so only y and z change.
                Vector3D val = matrix.TransformToGlobal(new Vector3D(0.0, valY, valZ));
                y = val.VectorY;
                z = val.VectorZ;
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
            ICrossSection iCrossSection = null;
            // A tapered section is interpolated at relPos only when the next cross-section is set
            // and is a different object; otherwise the start section is used.
            iCrossSection = ((element.Crosssection != element.NextCrosssection && element.NextCrosssection != null) ? CrossSectionTapered.GetInterpolatedCrossSection(element.Crosssection, element.NextCrosssection, withSecD: true, relPos) : element.Crosssection);
            if (iCrossSection != null)
            {
                double num = iCrossSection.Ea.Value + iCrossSection.AlphaY;
                if (!GeometryTools.IsEqual(num, 0.0, 1E-06))
                {
                    double x = Math.Cos(-num);
                    double x2 = Math.Sin(-num);
                    z = valZ * x - valY * x2;
                    y = valZ * x2 + valY * x;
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
            if (css == null)
            {
                return;
            }
            double num = css.Ea.Value + css.AlphaY;
            if (!GeometryTools.IsEqual(num, 0.0, 1E-06))
            {
                double x = Math.Cos(-num);
                double x2 = Math.Sin(-num);
                z = valZ * x - valY * x2;
                y = valZ * x2 + valY * x;
            }
        }

        /// <summary>
        /// Transform relative coordinate to local coordinate
        /// </summary>
        public static IPoint3D TransformRelativeToLocal(IPoint3D globalPoint, IElement1D elem, double relPosX)
        {
            IMatrix44 matrix3D = elem.GetMatrix3D(relPosX);
            // With the translation cleared, only the element's rotation at relPosX is applied, so
            // the input acts as a direction relative to the element.
            matrix3D.SetTranslation(Point3D.Create(0.0, 0.0, 0.0));
            return matrix3D.TransformToLocal(globalPoint);
        }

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
            IDictionary<ISegment3D, IPolyLine3D> dictionary = new Dictionary<ISegment3D, IPolyLine3D>();
            foreach (IPolyLine3D item3 in structuralModel.Model.GetContainer<IPolyLine3D>().Items.Values)
            {
                foreach (ISegment3D item4 in ((ICurve3D)item3).GetSegments())
                {
                    // A segment shared by two polylines makes Add throw.
                    dictionary.Add(item4, item3);
                }
            }
            return dictionary;
        }
    }
}

/*
 * Draws line load impulses into a 2D scene as a diagram along a member, and computes the scale
 * used to size load arrows. A line load is first split into per-member-part segments in a local
 * coordinate system. DrawLineImpulse then samples each segment at evenly spaced stations, places
 * each station with the shared IMatrix44, and asks CalcImpulsePoints for a base point and a tip
 * point at each one. It collects the tips into a dotted path, labels the end stations and closes
 * the diagram with a base line and an envelope line. GetScaleLoad first gathers the largest node
 * load per load type and then resolves the scale for a calculation case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.BasicTypes;
using CI.BasicTypes.Math;
using CI.Common;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Geometry2D;
using CI.GraphicModel.Transformations;
using CI.Presentation2D;
using CI.SceneDrw2D;
using CI.ServiceTypes;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Dto;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRModel2DPresenter
    {
        /// <summary>
        /// Returns the first ILineLoadParam attribute of the first Document-type model group, or
        /// null if there is no such group or it has no such attributes.
        /// </summary>
        private static ILineLoadParam GetLineLoadParam(IDRModel2D model, LineLoadImpulse2D line)
        {
            var modelGroup = model.ModelGroups.FirstOrDefault(mg => mg.Type == ModelGroupType.Document);
            if (modelGroup != null)
            {
                var typeAttribute = modelGroup.GetAttributesOfType<ILineLoadParam>();
                if (typeAttribute == null) return null;
                var param = typeAttribute.FirstOrDefault();
                return param;
            }
            return null;
        }

        /// <summary>
        /// Returns the line load split into impulse segments for each member part, in the local
        /// system of the member named by the line load parameter or, failing that, in the line's
        /// own coordinate system.
        /// </summary>
        private static IDictionary<MemberPart2D, IList<LineImpulseSegment>> BuildLineImpulseSegments(IDRModel2D model, LineLoadImpulse2D line)
        {
            IPolyLine2D localSystemMember = null;
            ILineLoadParam typeAttribute = GetLineLoadParam(model, line);
            if (typeAttribute != null)
                localSystemMember = DRModel2DCommon.GetLocalSystemMember(model, typeAttribute, false);

            // The null-coalescing fallback covers both a missing parameter and a member lookup
            // that yields null.
            return DRModel2DMemberPartDivider.DivideMemberPartLoadImpulse(line, model, localSystemMember ?? line.GetCoordinateSystemByDefinition());
        }

        private static void DrawLineImpulse(Matrix transform, Scene2D scene, LineLoadImpulse2D line, IMatrix44 imatrix, Point thisMemberPoint, Point nextMemberPoint, double thisM, double nextM, LoadImpulseComponent component, double thisForce, double nextForce, double angle, Color lineColor)
        {
            // An end with zero force draws nothing, which also keeps the force division further
            // down from being reached with those values.
            if (MathExt.IsEqual(thisForce, 0) || MathExt.IsEqual(nextForce, 0))
                return;

            Scene2D.Pen memberLinePen = Scene2DFactory.CreatePen(lineColor, -0.0004);

            double ll = MathExt.DistanceBetween(thisMemberPoint, nextMemberPoint);
            // The larger of the two end magnitudes sets the segment size: one segment per fifth of
            // that magnitude along the member length.
            double maxLoad = Math.Max(Math.Abs(thisM) * thisForce, Math.Abs(nextM) * nextForce);
            double maxAmp = maxLoad / 5;

            // For example, length 10 and maxLoad 5 give maxAmp 1 and 10 segments, while length 1
            // and maxLoad 10 give 0, which is raised to 2 below; the result always falls in the
            // range 2 to 20.
            int numSegs = (int)(ll / maxAmp);

            numSegs = Math.Max(numSegs, 2);
            numSegs = Math.Min(numSegs, 20);

            // These per-segment steps interpolate the station position and m linearly; the loop
            // visits numSegs + 1 stations, both ends included.
            double vectorSegLength = (nextMemberPoint.X - thisMemberPoint.X) / numSegs;
            double vectorSegWidth = (nextMemberPoint.Y - thisMemberPoint.Y) / numSegs;
            double mSegStep = (nextM - thisM) / numSegs;

            List<Tuple<Point, Point>> pointToEnd = new List<Tuple<Point, Point>>();

            Point pointBeginFirst = default(Point);
            Point pointBeginLast = default(Point);
            Point pointEndFirst = default(Point);
            Point pointEndLast = default(Point);

            Point pointBegin, pointEnd;
            CalcImpulsePoints(line, imatrix, component, 1.0, angle, out pointBegin, out pointEnd);
            // Compares the slope angle of the member with that of a unit impulse; a difference
            // above 1e-3 rad makes each station also draw a perpendicular line. Coincident points
            // give 0/0, a NaN angle, so the comparison is false.
            bool isTwoDirectional = Math.Abs(Math.Atan((thisMemberPoint.Y - nextMemberPoint.Y) / (thisMemberPoint.X - nextMemberPoint.X)) - Math.Atan((pointBegin.Y - pointEnd.Y) / (pointBegin.X - pointEnd.X))) > 1e-3;

            Scene2D tempScene = Scene2DFactory.Create();
            for (int iSeg = 0; iSeg <= numSegs; iSeg++)
            {
                double m = thisM + iSeg * mSegStep;
                // Where m is about zero, force keeps thisForce so there is no division by zero.
                double force = thisForce;
                if (!MathExt.IsEqual(m, 0, 1e-6))
                {
                    double slope = (nextForce * nextM - thisForce * thisM) / numSegs;
                    // This makes m * force interpolate linearly from thisForce*thisM to
                    // nextForce*nextM; for example thisM 2, nextM 4, both forces 1 and 2 segments
                    // give slope 1, then at iSeg 1 m is 3 and force (2+1)/3 = 1, so the product is
                    // 3.
                    force = (thisForce * thisM + iSeg * slope) / m;
                }
                // CalcImpulsePoints reads the base point from the matrix translation column, so
                // the matrix must be translated to the station before the points are computed.
                imatrix.Translate(new Point3D(thisMemberPoint.X + iSeg * vectorSegLength, thisMemberPoint.Y + iSeg * vectorSegWidth, 0.0));

                CalcImpulsePoints(imatrix, line.Direction, line.Projection, component, m * force, angle, out pointBegin, out pointEnd);
                pointToEnd.Add(new Tuple<Point, Point>(pointBegin, pointEnd));

                if (isTwoDirectional)
                {
                    CalcImpulsePoints(imatrix, line.Direction, line.Projection, component, m * force, angle + Math.PI / 2, out pointBegin, out pointEnd);
                    ISceneItem itemAdd = AddLine(tempScene, transform, pointBegin, pointEnd, memberLinePen, line);
                }

                // The end stations keep their points for the closing base and envelope lines and
                // get a value label.
                if ((iSeg == 0) || (iSeg == numSegs))
                {
                    CalcImpulsePoints(line, imatrix, component, m * force, angle, out pointBegin, out pointEnd);
                    if (isTwoDirectional)
                        CalcImpulsePoints(line, imatrix, component, m * force, angle + Math.PI / 2, out pointBegin, out pointEnd);

                    if (iSeg == 0)
                    {
                        pointBeginFirst = pointBegin;
                        pointEndFirst = pointEnd;
                    }
                    else
                    {
                        pointBeginLast = pointBegin;
                        pointEndLast = pointEnd;
                    }

                    // With equal end values the diagram is constant, so only the first station is
                    // labelled.
                    if (iSeg != 0 && MathExt.IsEqual(thisM, nextM, 1e-6))
                        continue;

                    var forceConverter = UnitConverterFactory.Current.GetForceConverter();
                    var tagPen = Scene2DFactory.CreateFontPattern(string.Empty, lineColor, Scene2D.FontStyle.Regular, null);
                    // The label shows m, not m * force, formatted by the current force converter
                    // with the user's decimal settings.
                    var tagCaption = (string)forceConverter.ConvertToString(m, typeof(string), SyneLin.Configuration.UserSettingsHelper.DecimalConfig, null);
                    var tagItem = AddTextAngle(tempScene, transform, tagCaption, -0.003, pointEnd, 0, Scene2D.TextAlign.Center | Scene2D.TextAlign.Middle, tagPen, null);
                }
            }
            // Joins all station tips into a dotted path; it and the labels go into a sub-scene
            // that is added to the main scene as one item.
            ISceneItem polylineItem1 = AddPath(tempScene, transform, pointToEnd, Scene2D.CommonShape.Dot1, null, 0.3, memberLinePen, line);

            ISceneItem tempSceneItem = scene.AddScene(tempScene, 1.0, 0.0, default(Point), string.Empty, null, string.Empty);
            // Connects the first and last base points, then the first and last tips, closing the
            // diagram outline.
            ISceneItem beginLineItem = AddLine(scene, transform, pointBeginFirst, pointBeginLast, memberLinePen, line);
            ISceneItem endLineItem = AddLine(scene, transform, pointEndFirst, pointEndLast, memberLinePen, line);
        }

        /// <summary>
        /// Takes direction and projection from the load and forwards to the main overload.
        /// </summary>
        private static void CalcImpulsePoints(LoadImpulse2D line, IMatrix44 imatrix, LoadImpulseComponent component, double m, double angle, out Point pointBegin, out Point pointEnd)
        {
            CalcImpulsePoints(imatrix, line.Direction, line.Projection, component, m, angle, out pointBegin, out pointEnd);
        }

        /// <summary>
        /// Mx turns the angle by -pi/2 and My by -pi/8 (a quarter of -pi/2). ComponentOffset with
        /// Fx yields the x offset and with Mx the y offset; for example angle 0 and Fx with m 2
        /// gives offset (2, 0), so point2 lies 2 to the left of the base.
        /// </summary>
        private static void CalcImpulsePoints(IMatrix44 imatrix, LoadDirection direction, LoadProjection projection, LoadImpulseComponent component, double m, double angle, out Point point1, out Point point2)
        {
            point1 = default(Point);
            point2 = default(Point);
            double minusHalfPi = -Math.PI / 2;
            if (component == LoadImpulseComponent.Mx)
                angle = angle + minusHalfPi;
            else if (component == LoadImpulseComponent.My)
                angle = angle + minusHalfPi / 4;

            // For OnX with a True projection both points stay at the default origin; otherwise the
            // tip is the base minus the offset, not rotated by the matrix.
            if (direction == LoadDirection.OnX)
            {
                if (projection != LoadProjection.True)
                {
                    point1.X += imatrix[0, 3];
                    point1.Y += imatrix[1, 3];
                    point2.X += imatrix[0, 3] - ComponentOffset(m, angle, LoadImpulseComponent.Fx);
                    point2.Y += imatrix[1, 3] - ComponentOffset(m, angle, LoadImpulseComponent.Mx);
                }
            }
            else
            {
                point1.X += imatrix[0, 3];
                point1.Y += imatrix[1, 3];
                // For other directions the negated offset is passed through the matrix, and point2
                // takes the resulting vector.
                IPoint3D vector = new Point3D(-ComponentOffset(m, angle, LoadImpulseComponent.Fx), -ComponentOffset(m, angle, LoadImpulseComponent.Mx), 0);
                vector = MathExt.Multiply(imatrix as Matrix44, vector);
                point2.X += vector.X;
                point2.Y += vector.Y;
            }
        }

        /// <summary>
        /// Returns cos(-angle)*m for Fx and sin(-angle)*m for Mx and My; any other component throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static double ComponentOffset(double m, double angle, LoadImpulseComponent component)
        {
            switch (component)
            {
                case LoadImpulseComponent.Fx:
                    return Math.Cos(-angle) * m;
                case LoadImpulseComponent.Mx:
                    return Math.Sin(-angle) * m;
                case LoadImpulseComponent.My:
                    return Math.Sin(-angle) * m;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The largest node load per load type over all cases is gathered first and then passed
        /// into the scale computation.
        /// </summary>
        public static double GetScaleLoad(IDRModel2D model, DRCalcCase calcCase, DRModel2DPresenterSetup drawingSetup, bool inputLoad, bool generatedLoad, out IDictionary<Type, double> scaleLoadType)
        {
            IDictionary<Type, double> maxLoadForAllCases = GetMaxNodeLoadForAllCases(model, calcCase, drawingSetup, inputLoad, generatedLoad);
            return ComputeScaleLoad(model, calcCase, drawingSetup, inputLoad, generatedLoad, maxLoadForAllCases, out scaleLoadType);
        }

        private static double ComputeScaleLoad(IDRModel2D model, int calcCase, DRModel2DPresenterSetup drawingSetup, bool inputLoad, bool generatedLoad, IDictionary<Type, double> maxValues, out IDictionary<Type, double> scaleLoadType)
        {
            scaleLoadType = null;
            // Looks the case up by number among the configured calculation cases; if no case
            // matches, it returns NaN and leaves scaleLoadType null.
            var drCalcCase = model.Configuration.DRCalcCases.FirstOrDefault(x => x.Number == calcCase);
            if (drCalcCase == null)
                return double.NaN;
            // Delegates to the overload taking the case object, which sets scaleLoadType.
            return ComputeScaleLoad(model, drCalcCase, drawingSetup, inputLoad, generatedLoad, maxValues, out scaleLoadType);
        }
    }
}

/*
 * Builds a line support for a plate in a connection model. It checks the script parameter,
 * registers a supported area on the FE2D submodel and derives a two-point support line that spans
 * the plate's local X extent. Where the line sits depends on whether the owning beam has a valid
 * parent coordinate system and is not a boundary node; a user width and cover-back can then trim
 * the line. The line is clipped against the plate's region outline in plate coordinates. Only if
 * something remains is it stored on the supported area; otherwise the area is removed again and an
 * exception is thrown.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using ClipperLib;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConDesignProposer.Common.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Media3D = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Commands
{
    /// <summary>
    /// Line Support
    /// </summary>
    [Guid("87FECB47-20EC-4B2F-A8BD-F082FE932F9C")] 
    public class LineSupportCommand : ConnectionCommandBase
    {
        public LineSupportCommand()
        {
        }

        /// <summary>
        /// Execution LineSupportCommand
        /// </summary>
        /// <param name="context">The <see cref="IScriptExecutionContext"/> context</param>
        /// <param name="param">parameters of script</param>
        /// <param name="model">received model</param>
        public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            // The bool result of the static Execute is returned boxed as the command result.
            return LineSupportCommand.Execute(context, param, model);
        }

        /// <inheritdoc cref="ExecuteCommand(IScriptExecutionContext, object, IConnectionModel)"/>
        public static bool Execute(IScriptExecutionContext context, object param, IConnectionModel model)
        {
            // Any parameter that is not an ILineSupportParam, including null, is rejected before
            // the model is touched.
            if (!(param is ILineSupportParam lineParam))
            {
                throw new ArgumentException(string.Format(Strings.ParameterInputIsWrongTypeExpectedType1, typeof(ILineSupportParam).Name), nameof(param));
            }

            //Get sourceMember
            IPlate plate = lineParam.GetSourceMember();
            if (plate == null)
            {
                throw new ArgumentException(ErrorStrings.ParameterSourceMemberCannotBeNull);
            }

            // The plate must be owned by a connected beam, because the beam's coordinate system,
            // boundary flag and line decide how the support is placed.
            IConnectedBeam beam = plate.GetParent() as IConnectedBeam;
            if (beam == null)
            {
                throw new ArgumentException(ErrorStrings.SourceMemberIsNotAssignedToAnyBeam);
            }

            ISupportGeneral ltTop = lineParam.GetLtTop();
            ISupportGeneral ltBottom = lineParam.GetLtBottom();

            // The supported area is added to the model at this point, so every later failure must
            // remove it again, as the clipping check below does.
            ISupportedArea supportedArea = model.GetSubModelFE2D().AddSupportedArea();
            supportedArea.SetParam(lineParam);
            supportedArea.SetSupportedMember(plate);
            supportedArea.SetSupportingMember(lineParam.GetSupportingMember());
            supportedArea.SetReferenceMember(lineParam.GetReferenceMember());
            supportedArea.SetLayoutTop(ltTop);
            supportedArea.SetLayoutBottom(ltBottom);

            double userWidth = lineParam.BeamWidth;
            double coverback = lineParam.CoverBack;
            bool useDefaultWidth = lineParam.IsDefaultWidth;

            // The plate's local bounding box gives the support geometry: its X size is the full
            // plate width and its Z size is the thickness.
            BoundingBox3D bb3d = plate.GetBoundingBox();
            double thickness = bb3d.GetSizeZ();
            double width = bb3d.GetSizeX();

            IPolyLine3D outline;
            IPoint3D p0, p1, p2;
            // Only this branch centres the line on a point derived from the two global bounding
            // box corners; every other case uses the lower corner.
            if (beam.IsParentCoordinateSystemValid() 
                && !beam.IsBoundaryNode())
            {
                Media3D.Point3D pp0 = CoordinateConverter.ToWpfPoint3D(
                    plate.GetTransformationMatrix().TransformToGlobal(bb3d.LowerPoint));
                Media3D.Point3D pp1 = CoordinateConverter.ToWpfPoint3D(
                    plate.GetTransformationMatrix().TransformToGlobal(bb3d.UpperPoint));
                // The point from ProjectPointToLine becomes the origin of the local frame, so the
                // two outline points lie at plus and minus half the width along the plate's local
                // X axis.
                IPoint3D gp0 = CoordinateConverter.ToIPoint3D(GeomUtils.ProjectPointToLine(ref pp0, ref pp1));
                Matrix44 m1 = new Matrix44(plate.GetTransformationMatrix());
                m1.Translate(gp0);

                Point3D plp0 = new Point3D(-width * 0.5, 0, 0);
                Point3D plp1 = new Point3D(width * 0.5, 0, 0);
                IPoint3D lp0 = m1.TransformPoint(plp0);
                IPoint3D lp1 = m1.TransformPoint(plp1);
                List<IPoint3D> outlinePoints = CommandHelpers.CreateListOfPoints3D();
                outlinePoints.Add(lp0);
                outlinePoints.Add(lp1);
                outline = CommandHelpers.CreatePolyLine(outlinePoints, false);
                // Here p0 is the centre of the line, not its start.
                p0 = gp0;
            }
            else
            {
                // Shifting the lower corner by half the width along EX and half the thickness
                // along EZ centres the support. For a plate 200 wide and 10 thick, the corner
                // moves 100 along EX and 5 along EZ.
                Point3D supportPosition = CoordinateConverter.ToPoint3D(plate.GetTransformationMatrix().TransformToGlobal(bb3d.LowerPoint));
                Vector3D gp0VectorOffsetX = new Vector3D(plate.GetTransformationMatrix().EX) * width * 0.5;
                gp0VectorOffsetX += new Vector3D(plate.GetTransformationMatrix().EZ) * thickness * 0.5;
                supportPosition.Translate(gp0VectorOffsetX);
                Matrix44 transform = new Matrix44(plate.GetTransformationMatrix());
                transform.Translate(supportPosition);
                Point3D plp0 = new Point3D(-width * 0.5, 0, 0);
                Point3D plp1 = new Point3D(width * 0.5, 0, 0);
                IPoint3D lp0 = transform.TransformPoint(plp0);
                IPoint3D lp1 = transform.TransformPoint(plp1);
                List<IPoint3D> outlinePoints = CommandHelpers.CreateListOfPoints3D();
                outlinePoints.Add(lp0);
                outlinePoints.Add(lp1);
                outline = CommandHelpers.CreatePolyLine(outlinePoints, false);
                StraightLine beamLine = beam.GetLine();
                Media3D.Vector3D point0 = outline.Segments[0].ToVector3D();
                // The outline is reversed only when its direction is perpendicular to the beam
                // line within 1e-10 and the beam is not a boundary node. In this branch that means
                // the beam's parent coordinate system is invalid.
                Media3D.Vector3D beamVector = beamLine.Direction;
                //Check perpendicularity of beam and the support placement
                if (MMath.AEqual(Media3D.Vector3D.DotProduct(point0, beamVector), 0d, 1e-10))
                {
                    if (!beam.IsBoundaryNode())
                    {
                        //Reverse needed
                        outline = outline.Reverse();
                    }
                }

                // Here p0 is taken after any reversal, so it is the start of the line in its final
                // direction.
                p0 = CoordinateConverter.ToPoint3D(outline.Segments[0].Start);
            }
            // A custom width replaces the segment end with p0 moved along the unit direction by
            // userWidth. In the else branch with userWidth 150, the line becomes start to start
            // plus 150.
            if (!useDefaultWidth)
            {
                ISegment3D outlineSegment = outline.Segments[0];
                Media3D.Vector3D direction = outlineSegment.ToVector3D();
                direction.Normalize();
                Media3D.Vector3D dirWithWidth = direction * userWidth;
                p0.MoveByVector3D(ref dirWithWidth);
                outlineSegment.End = p0;
                // A cover-back of zero, within 1e-9, leaves the start alone. Otherwise the start
                // moves toward the end; with width 150 and cover-back 20, the line keeps 130.
                if (!MMath.IsEqualToZero(coverback, 1e-09))
                {
                    Point3D start = CoordinateConverter.ToPoint3D(outlineSegment.Start);
                    dirWithWidth = direction * coverback;
                    start.MoveByVector3D(ref dirWithWidth);
                    outlineSegment.Start = start;
                }
            }
            // The trimmed endpoints are mapped into the plate's local system, and their Z is
            // dropped to make a two-point 2D polygon.
            p1 = plate.GetTransformationMatrix().TransformToLCS(outline.Segments[0].Start);
            p2 = plate.GetTransformationMatrix().TransformToLCS(outline.Segments[0].End);
            Polygon2D supportPolygon = new Polygon2D(new Point[]
            {
                new Point(p1.X, p1.Y),
                new Point(p2.X, p2.Y),
            });

            // The plate region outline is turned into 2D in the same plate frame as the support
            // polygon, so both clipping inputs share one coordinate system.
            IPolyLine2D cutLine = CoordinateConverter.ToPolyLine2D(plate.GetRegion().Outline, plate.GetTransformationMatrix());
            ClipperController instance = new ClipperController(5d, 1e+08, false);
            instance.AddPolygon(supportPolygon, PolyType.ptSubject);
            instance.AddPolyline(cutLine, PolyType.ptClip);
            var cutLines = instance.GetResult().ToList();
            // An empty clip result means the support line does not meet the plate region. The
            // supported area added earlier is removed before throwing, so no half-built area stays
            // in the model.
            if (cutLines.Count == 0)
            {
                model.GetSupportedAreas().Remove(supportedArea.GetId());
                throw new ArgumentException(ErrorStrings.ParameterSourceMemberCannotBeNull);
            }
            // The outline stored here is in global coordinates and includes any width and
            // cover-back trimming; the clip result serves only as the check above.
            supportedArea.SetSupportLine(outline);
            return true;
        }
    }
}
